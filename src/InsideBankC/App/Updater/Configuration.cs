/*
 * Exposes application and update settings as static properties backed by XML profiles. The static
 * constructor works out the settings path from the entry assembly's location and calls Initialize,
 * which opens two profile objects. General and Mode values go through _XmlConfig, and update-list
 * values go through _XmlList. Every property dereferences one of these profiles, so the settings
 * are usable only after Initialize has succeeded.
 */
using FAF.Common.Profile;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace InsideBankC.App.Updater
{
    public static class Configuration
    {
        /// <summary>
        /// Both stay null until Initialize opens them. Every property below reads or writes through
        /// one of them.
        /// </summary>
        static Profile _XmlConfig = null;
        static Profile _XmlList = null;

        static string _ConfigSection = "CONFIG";
        static string _ConfigSectionMode = "Mode";
        static string _UpdateConfigSection = "Update";

        

        /// <summary>
        /// Static field initializers run before this body, including _CurrentDirectory and
        /// _ConfigurationPath declared further down, so the assignments here are not overwritten.
        /// Because this is a type initializer, the IOException below reaches callers as a
        /// TypeInitializationException on their first use of any member.
        /// </summary>
        static Configuration()
        {
           
            UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
            _CurrentDirectory = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            // The settings location is the conf folder beside the executable's folder. An
            // executable in C:\App\bin gives C:\App\conf\.
            _ConfigurationPath = Path.GetFullPath(Path.Combine(_CurrentDirectory, @"..\conf\"));

            // A failure that leaves the profiles unset is raised here, rather than as a
            // NullReferenceException at the first setting read.
            if (Initialize() != 0 && _XmlConfig == null)
                throw new IOException("Settings " + _ConfigurationPath + ".xml could not be opened");
        }

        /// <summary>
        /// Returns 0 when the profiles are open, whether opened now or by an earlier call. Returns
        /// -91 after any exception has been logged through Trace. Once _XmlConfig is set, a repeat
        /// call does nothing.
        /// </summary>
        public static int Initialize()
        {
            try
            {
                if (_XmlConfig == null)
                {
                    if (Directory.Exists(_ConfigurationPath + @"\conf") == false)
                        Directory.CreateDirectory(_ConfigurationPath + @"\conf");
                    
                    // Both profiles are created on the same file path. CONFIG and Mode values go
                    // through the first, Update values through the second.
                    _XmlConfig = new FAF.Common.Profile.Xml(_ConfigurationPath + @".xml");
                    _XmlList = new FAF.Common.Profile.Xml(_ConfigurationPath + @".xml");

                    // On a fresh install the getter yields the fallback fileList.xml, and the
                    // setter writes it back as the ListFile entry.
                    if(File.Exists(_ConfigurationPath + @".xml") == false)
                        UpdateListFileName = UpdateListFileName;
                }
            }
            catch(Exception e)
            {
                Trace.WriteLine(e.ToString());
                return -91;
            }

            return 0;
        }

        #region Config Variable
        public static bool APP_MODE_MANAGEMENT = false;
        public static bool APP_MODE_TEST = false;
        public static bool APP_MODE_DEBUG = false;
        public static bool APP_WEBSERVER_MODE = false;
        public static bool APP_SHBSERVER_MODE = false;
        public static bool APP_FIRMSERVER_MODE = false;
        public static bool APP_DUAL_MODE = false;
        #endregion

        static string _CurrentDirectory = string.Empty;
        static string _ConfigurationPath = string.Empty;


        /// <summary>
        /// Read-only. When there is no AppDir entry it falls back to the entry assembly's
        /// directory, which frmUpdate uses as its local update root.
        /// </summary>
        public static string AppDirectory
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSection, "AppDir", _CurrentDirectory);
            }
        }

        public static string AppUpdateServerIp
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSection, "WebServerIP", string.Empty);
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSection, "WebServerIP", value);
            }
        }

        public static int AppUpdateServerPort
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSection, "WebServerPort", 443);
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSection, "WebServerPort", value);
            }
        }

        public static string LocalIP = string.Empty;

        public static bool IsNetDivision
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSectionMode, "IsNetDivision", false);
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSectionMode, "IsNetDivision", value);
            }
        }

        public static string NetDivisionIP
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSectionMode, "NetDivisionIP", "127.0.0.1");
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSectionMode, "NetDivisionIP", value);
            }
        }

        public static bool SignalServerSSLUse
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSectionMode, "SignalServerSSLUse", true);
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSectionMode, "SignalServerSSLUse", value);
            }
        }

        /// <summary>
        /// frmUpdate compares this with an exact string match against its CultureCode constants.
        /// With no DefaultCulture entry the value is ko-KR, which selects the non-Japanese layout.
        /// </summary>
        public static string AppCultureCode
        {
            get
            {
                return _XmlConfig.GetValue(_ConfigSection, "DefaultCulture", frmUpdate.CultureCode.Korean);
            }
            set
            {
                _XmlConfig.SetValue(_ConfigSection, "DefaultCulture", value);
            }
        }

        public static string UpdateListFileName
        {
            get
            {
                return _XmlList.GetValue(_UpdateConfigSection, "ListFile", "fileList.xml");
            }
            set
            {
                _XmlList.SetValue(_UpdateConfigSection, "ListFile", value);
            }            
        }

        public static string UpdateAutoYn
        {
            get
            {
                return _XmlList.GetValue(_UpdateConfigSection, "AutoCheck" , "N");
            }
        }

        public static string UpdateClientUri
        {
            get
            {
                return _XmlList.GetValue(_UpdateConfigSection, "ClientUri", "%APP_SERVER_SITE%");
            }
        }
        /// <summary>
        /// A stored InternalUri entry is returned whenever present; only the fallback depends on
        /// SignalServerSSLUse. With SSL off and no NetDivisionIP entry, the fallback is an http
        /// address whose host is 127.0.0.1. With SSL on, it is a fixed https address.
        /// </summary>
        public static string UpdateInternalUri
        {
            get
            {
                if(SignalServerSSLUse == false)
                    return _XmlList.GetValue(_UpdateConfigSection, "InternalUri", @"http://" + NetDivisionIP + @"/inetplusAdmin/server/web/");
                else
                    return _XmlList.GetValue(_UpdateConfigSection, "InternalUri", @"https://webserver-sms-inside.caltevel.com/inetplusAdmin/server/web/");
            }
        }
        public static string UpdateIgnoreFiles
        {
            get
            {
                return _XmlList.GetValue(_UpdateConfigSection, "IgnoreFiles", string.Empty);
            }
        }
    }
}
