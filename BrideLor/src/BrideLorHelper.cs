using System;
using System.Text.RegularExpressions;
using Plugin.Settings;


namespace BrideLor
{
    public class BrideLorHelper
    {
        private static BrideLorHelper _instance = null;

        /// <summary>
        /// The instance is created on first access. The public constructor still allows separate
        /// instances.
        /// </summary>
        public static BrideLorHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new BrideLorHelper();
                }

                return _instance;
            }
        }


        public BrideLorHelper()
        {
        }

        /// <summary>
        /// The value inside the parentheses is milliseconds since 1970 UTC, followed by a sign and
        /// four offset digits as hours and minutes. For example, "(1000+0130)" gives 1000 + 3600000
        /// + 1800000 = 5401000 ms. Input with no signed offset returns 1970-01-01 UTC. Null input
        /// makes Regex.Match throw.
        /// </summary>
        public DateTime formatDate(string dateString)
        {
            Match match = Regex.Match(dateString, @"\((.*)([+-])(..)(..)\)");

            long posixEpochLinux = new DateTime(1970, 1, 1).Ticks;
            // Adding to a Utc value keeps the result's Kind as Utc, even though the offset has
            // already been added in.
            DateTime result = new DateTime(posixEpochLinux, DateTimeKind.Utc);
            if (match.Success)
            {
                // Appending "1" to the sign gives +1 or -1, so a minus offset is subtracted.
                var kms = double.Parse(match.Groups[1].Value) + int.Parse(match.Groups[2].Value + "1") *
                    (3600000 * double.Parse(match.Groups[3].Value) + 60000 * double.Parse(match.Groups[4].Value));
                result = result.AddMilliseconds(kms);
            }
            return result;
        }

        public void ConfigureRatingPromptParams()
        {
            //initialize the current date and time
            DateTime currentDateTime = DateTime.Now;

            //set DateUntilInitialization if we are running this for the first time
            if (Settings.DateUntilInitialization == DateTime.MinValue)
            {
                try
                {
                    // Convert.ToDateTime parses with the current culture. ToLocalTime treats an
                    // Unspecified value as UTC and shifts it by the device offset.
                    Settings.DateUntilInitialization = Convert.ToDateTime(ResourceHandler.GetDeviceSettingValue("DateUntilInitialization")).ToLocalTime();
                }
                catch (Exception ex)
                {
                    Logger.ReportException(ex);
                    // This value has Kind Unspecified, so ToLocalTime shifts it from UTC to the
                    // device's local time.
                    DateTime defaultDate = new DateTime(2016, 12, 14);
                    Settings.DateUntilInitialization = defaultDate.ToLocalTime();
                }
            }

            //now we need to pull our time span from the resources
            try
            {
                // TimeSpan.Parse reads a bare number such as "30" as 30 days. A missing or
                // unparsable value goes to the catch below, which sets LoginCount to 0 whatever it
                // held.
                TimeSpan timespan = TimeSpan.Parse(ResourceHandler.GetDeviceSettingValue("DaysUntilRatingPrompt"));


                //now before we set up our prompt situation, we need to check if the time span fits and we can reset the prompt time.
                if (currentDateTime >= Settings.DateUntilInitialization.Add(timespan))
                {
                    //the previous span has been surpassed, so we can finally reset the login count back to zero
                    Settings.LoginCount = 0;
                    while (currentDateTime >= Settings.DateUntilInitialization.Add(timespan))
                    {
                        //for the purpose of keeping the math operations standard, I am going to keep the loop in here for if the settings are changed mid prompting period
                        Settings.DateUntilInitialization = currentDateTime;
                        break;

                    }
                }



                //finally, before we can start with the prompt we need to increment the login count
                //becuse we dont want the count to touch -1, we are going to check and make sure that the app hasn't been rated
                if (Settings.LoginCount != -1)
                {
                    Settings.LoginCount += 1;
                }
            }
            catch (Exception ex)
            {
                Logger.ReportException(ex);
                Settings.LoginCount = 0;
            }
            


        }
    }
}
