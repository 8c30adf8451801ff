/*
 * Declares a settings class whose single shared instance is created once, wrapped for synchronized
 * access and exposed through Default, plus an empty partial App class whose startup comes from
 * App.xaml.
 */
using System.Configuration;
using System.Windows;

namespace ListBoxScrollCenterC
{
    namespace Properties {


        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
        internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

            /// <summary>
            /// Synchronized wraps the new instance so reads and writes of settings values from
            /// several threads are serialized.
            /// </summary>
            private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

            public static Settings Default {
                get {
                    return defaultInstance;
                }
            }
        }
    }
}

namespace ListBoxScrollCenterC { 
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
