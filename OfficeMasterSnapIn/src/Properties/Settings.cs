/*
 * Typed access to per-user settings. Each property reads or writes a named entry of
 * ApplicationSettingsBase's value table and casts the stored object back to its declared type. All
 * code goes through the single shared instance.
 */
namespace Microsoft.ManagementConsole.OfficeMaster.Properties {
    
    /// <summary>
    ///   The snap-in's user settings, kept by the framework's settings provider for each user.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so it can be used from several threads. Values set
        /// through it outlast the session only after Save is called.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get { return defaultInstance; }
        }
        
        /// <summary>
        ///   The cached forest domains, each "flag##flag##text##text".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection DomainCache {
            // With no default value attribute, this collection reads as null until something is
            // stored, so callers must test for null before adding to it.
            get { return ((global::System.Collections.Specialized.StringCollection)(this["DomainCache"])); }
            set { this["DomainCache"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DomainCacheEnabled {
            // The stored object is unboxed; the "False" default parses to false on first use.
            get { return ((bool)(this["DomainCacheEnabled"])); }
            set { this["DomainCacheEnabled"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection GlobalCatalogServer {
            // Like DomainCache, this has no default and reads as null until it is set.
            get { return ((global::System.Collections.Specialized.StringCollection)(this["GlobalCatalogServer"])); }
            set { this["GlobalCatalogServer"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection CtiLineServer {
            // Also without a default, so null until it is set.
            get { return ((global::System.Collections.Specialized.StringCollection)(this["CtiLineServer"])); }
            set { this["CtiLineServer"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OCRHint {
            get { return ((bool)(this["OCRHint"])); }
            set { this["OCRHint"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FMSRV_Username {
            // The "" default means an unset value reads as an empty string, not null.
            get { return ((string)(this["FMSRV_Username"])); }
            set { this["FMSRV_Username"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FMSRV_Password {
            get { return ((string)(this["FMSRV_Password"])); }
            set { this["FMSRV_Password"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RootDomain {
            get { return ((string)(this["RootDomain"])); }
            set { this["RootDomain"] = value; }
        }
        
        /// <summary>
        ///   The proxy choice for cloud sign-in, as an index of the sign-in dialog's list.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ProxyAccessType {
            // The default 0 selects the first entry of the sign-in dialog's proxy list.
            get { return ((int)(this["ProxyAccessType"])); }
            set { this["ProxyAccessType"] = value; }
        }
    }
}
