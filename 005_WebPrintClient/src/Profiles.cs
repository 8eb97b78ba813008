using System;
using System.Collections.Generic;

namespace FXC.WebPrint
{
    /// <summary>
    /// The user's profiles, saved with XmlSerializer as Profiles.config in the user's application
    /// data. FXPass holds the password encrypted with the user name as key.
    /// </summary>
    public class Profiles
    {
        public List<fProfile> UserProfile { get; set; } = new List<fProfile>();
    }

    public class fProfile
    {
        public string ProfileName { get; set; }
        public string FXUserName { get; set; }
        public string FXPass { get; set; }
        public string CompanyName { get; set; }
        public string SenderName { get; set; }
        public bool SavePassword { get; set; }
        public bool AutoClose { get; set; }
        public bool ManualRawFax { get; set; }
    }
}
