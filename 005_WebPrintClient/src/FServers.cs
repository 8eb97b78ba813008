/*
 * Holds the list of fax servers in a shape XmlSerializer can read and write: public settable
 * properties, and a parameterless constructor on each server.
 */
using System;
using System.Collections.Generic;

namespace FXC.WebPrint
{
    /// <summary>
    /// The fax servers, saved with XmlSerializer as FXServers.config beside the program.
    /// </summary>
    public class FServers
    {
        public List<fServer> WelsaRixServer { get; set; } = new List<fServer>();
    }

    public class fServer
    {
        public string WelsaRixServerName { get; set; }
        public string WelsaRixServerUrl { get; set; }
        public bool WindowsaAuthentication { get; set; }
        public bool SAMLSSO { get; set; }

        /// <summary>
        /// XmlSerializer uses this constructor to create each server while it reads.
        /// </summary>
        public fServer()
        {
        }

        /// <summary>
        /// SAMLSSO stays false for a server made this way.
        /// </summary>
        public fServer(string name, string url, bool windowsAuthentication)
        {
            WelsaRixServerName = name;
            WelsaRixServerUrl = url;
            WindowsaAuthentication = windowsAuthentication;
        }
    }
}
