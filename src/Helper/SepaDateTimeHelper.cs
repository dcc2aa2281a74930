/*
 * Turns fixed-layout date strings from the library into JavaScript dates. It returns null whenever
 * the text does not match the layout, so callers never see a parse exception.
 */
using System.Globalization;
using Calvalor.Scripting.SDKCore.Helper;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;

namespace calvalor.SDK.SEPA.Helper;

internal static class SepaDateTimeHelper
{
    public static DateTime? ConvertStringToDateTime(string dateString, string format = "ddMMyyyy")
    {
        // An exact match with a null provider uses the current culture. The default ddMMyyyy needs
        // eight digits, day first, so text with separators fails and gives null.
        if(DateTime.TryParseExact(dateString, format, null, DateTimeStyles.None, out DateTime result))
        {
            return result;
        }

        return null;
    }

    public static IJavaScriptObject? ConvertStringToJSDate(string dateString, string format = "ddMMyyyy")
    {
        var date = SepaDateTimeHelper.ConvertStringToDateTime(dateString, format);
        if (!date.HasValue)
        {
            return null;
        }

        return DateTimeHelper.ToJsDate(date.Value);
    }
}
