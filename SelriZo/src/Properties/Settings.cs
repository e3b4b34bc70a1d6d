/*
 * Holds the user-scoped CurrentLanguage setting, which defaults to English, behind one shared
 * Settings instance.
 */
namespace SelriZo.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that calls to it from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Name of the language file in DICTIONARIES, without its .dict extension.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("English")]
        public string CurrentLanguage {
            get {
                // Until a value is set or loaded for the user, the indexer yields the default,
                // English.
                return ((string)(this["CurrentLanguage"]));
            }
            set {
                // Setting the value alone does not persist it; ApplicationSettingsBase.Save does.
                this["CurrentLanguage"] = value;
            }
        }
    }
}
