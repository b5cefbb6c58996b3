/*
 * Checks phone numbers by removing every match of a resource pattern and accepting only results
 * exactly 10 characters long.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

public static class PhoneUtil
{
    public static string StripNonDigits(string phoneNumber)
    {
        Regex strip = new Regex(StringResources.GetString(696956577));
        return strip.Replace(phoneNumber, string.Empty);
    }

    public static bool IsValidPhone(string phoneNumber)
    {
        if (StripNonDigits(phoneNumber).Length != 10)
        {
            return false;
        }
        return true;
    }
}
