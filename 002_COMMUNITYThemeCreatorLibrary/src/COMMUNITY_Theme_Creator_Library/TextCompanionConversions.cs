/*
 * Formats values for text display. A battery reading becomes either a status followed by a
 * numbered charge bucket or a bare percentage. A date and time is written in a given format, with
 * an optional fifth-of-an-hour suffix. Both methods return an empty string when a required input
 * is empty.
 */
using System;
using System.Globalization;

namespace COMMUNITY_Theme_Creator_Library
{
    public static class TextCompanionConversions
    {
        public static string BatteryStatus(string returnedvalueformat)
        {
            if (string.IsNullOrEmpty(returnedvalueformat)) { return ""; }

            string FormattedBatteryStatus = "";
            string ChargingStatus = Functions.GetBatteryStatus();
            int ChargingPercentage = Functions.GetBatteryPercentage();

            // An empty status from Functions.GetBatteryStatus gives "" for every format.
            if (ChargingStatus != "") //if battery status is fine
            {
                string ChargingFormat = "";
                // "4", "5" and "10" split 0 to 100 percent into that many buckets numbered from
                // "001", and the number is appended to the status. For example, 60 percent with
                // "5" falls in 41 to 60 and gives the status followed by "003". A percentage
                // outside 0 to 100 matches no bucket and leaves the status alone.
                switch (returnedvalueformat)
                {
                    case "4":
                        switch (ChargingPercentage)
                        {
                            case int n when (n >= 0 && n <= 25):
                                ChargingFormat = "001";
                                break;
                            case int n when (n >= 26 && n <= 50):
                                ChargingFormat = "002";
                                break;
                            case int n when (n >= 51 && n <= 75):
                                ChargingFormat = "003";
                                break;
                            case int n when (n >= 76 && n <= 100):
                                ChargingFormat = "004";
                                break;
                            default:
                                break;
                        }
                        break;
                    case "5":
                        switch (ChargingPercentage)
                        {
                            case int n when (n >= 0 && n <= 20):
                                ChargingFormat = "001";
                                break;
                            case int n when (n >= 21 && n <= 40):
                                ChargingFormat = "002";
                                break;
                            case int n when (n >= 41 && n <= 60):
                                ChargingFormat = "003";
                                break;
                            case int n when (n >= 61 && n <= 80):
                                ChargingFormat = "004";
                                break;
                            case int n when (n >= 81 && n <= 100):
                                ChargingFormat = "005";
                                break;
                            default:
                                break;
                        }
                        break;
                    case "10":
                        switch (ChargingPercentage)
                        {
                            case int n when (n >= 0 && n <= 10):
                                ChargingFormat = "001";
                                break;
                            case int n when (n >= 11 && n <= 20):
                                ChargingFormat = "002";
                                break;
                            case int n when (n >= 21 && n <= 30):
                                ChargingFormat = "003";
                                break;
                            case int n when (n >= 31 && n <= 40):
                                ChargingFormat = "004";
                                break;
                            case int n when (n >= 41 && n <= 50):
                                ChargingFormat = "005";
                                break;
                            case int n when (n >= 51 && n <= 60):
                                ChargingFormat = "006";
                                break;
                            case int n when (n >= 61 && n <= 70):
                                ChargingFormat = "007";
                                break;
                            case int n when (n >= 71 && n <= 80):
                                ChargingFormat = "008";
                                break;
                            case int n when (n >= 81 && n <= 90):
                                ChargingFormat = "009";
                                break;
                            case int n when (n >= 91 && n <= 100):
                                ChargingFormat = "010";
                                break;
                            default:
                                break;
                        }
                        break;
                    case "Percentage":
                        // The percentage formats drop the status, so 73 percent gives "73%" or
                        // "73". An unknown format gives "".
                        ChargingStatus = "";
                        ChargingFormat = ChargingPercentage.ToString() + "%";
                        break;
                    case "PercentageWithout%":
                        ChargingStatus = "";
                        ChargingFormat = ChargingPercentage.ToString();
                        break;
                    default:
                        ChargingStatus = "";
                        ChargingFormat = "";
                        break;
                }
                FormattedBatteryStatus = ChargingStatus + ChargingFormat;
            }

            return FormattedBatteryStatus;
        }

        /// <summary>
        /// Parses DateTimeValue with the invariant culture and writes it out using
        /// returnedvalueformat as a .NET date format string. Any parse or format failure gives "".
        /// </summary>
        public static string FormatDateTime(string DateTimeValue, string returnedvalueformat)
        {
            if (string.IsNullOrEmpty(DateTimeValue) || string.IsNullOrEmpty(returnedvalueformat)) { return ""; }

            string FormattedDateTime;
            bool IsTicks = false;
            string ReturnedFormat;

            try
            {
                string OriginalValue = DateTimeValue;
                string NewFormat = returnedvalueformat;
                // "*NOW" is written out and parsed back with the same invariant culture, so it
                // follows the same path as a supplied value. Fractions of a second are lost in the
                // round trip.
                if (OriginalValue == "*NOW") { OriginalValue = DateTime.Now.ToString(DateTimeFormatInfo.InvariantInfo); }

                if (NewFormat == "hhtick") //if we are returning the minute as a tick, we can then use hh and add a tick to it
                {
                    // "hh" is the 12-hour clock with a leading zero, so 15:40 gives "03".
                    NewFormat = "hh";
                    IsTicks = true;
                }

                DateTime ConvertedDateTime = DateTime.Parse(OriginalValue, DateTimeFormatInfo.InvariantInfo);
                FormattedDateTime = ConvertedDateTime.ToString(NewFormat, DateTimeFormatInfo.InvariantInfo);

                ////if we are returing just the hh part of the DT value, tack on a tick to equal the same number of minutes
                if (IsTicks == true)
                {
                    ReturnedFormat = "";
                    string MinuteConvert = ConvertedDateTime.ToString("mm", DateTimeFormatInfo.InvariantInfo);
                    // The minute selects a suffix in 12-minute steps: 0 to 11 adds nothing, 12 to
                    // 23 adds ".1", and so on up to ".4" for 48 to 59. For example, 15:40 gives
                    // "03.3".
                    switch (int.Parse(MinuteConvert))
                    {
                        case int n when (n >= 0 && n < 12):
                            ReturnedFormat = "";
                            break;
                        case int n when (n >= 12 && n < 24):
                            ReturnedFormat = ".1";
                            break;
                        case int n when (n >= 24 && n < 36):
                            ReturnedFormat = ".2";
                            break;
                        case int n when (n >= 36 && n < 48):
                            ReturnedFormat = ".3";
                            break;
                        case int n when (n >= 48 && n < 60):
                            ReturnedFormat = ".4";
                            break;
                        default:
                            break;
                    }
                    FormattedDateTime += ReturnedFormat;
                }
            }
            catch
            {
                FormattedDateTime = "";
            }
            return FormattedDateTime;
        }
    }
}
