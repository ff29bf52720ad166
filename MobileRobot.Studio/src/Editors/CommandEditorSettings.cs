/*
 * Supplies five groups of read-only, application-scoped settings, all reached through the shared
 * Default instance. Each group is a regular-expression string, a Color, a FontStyle and an int,
 * and the properties of one group share a trailing digit. A value comes from the application's
 * configuration or, if that has none, from the property's default attribute.
 * ApplicationSettingsBase converts that string into the property's type, and the getter then casts
 * it.
 */
namespace MobileRobot.Studio.Editors {
    
    
    /// <summary>
    /// Markup of the script language that CommandTextParser reads: quoted text, packages, instructions, numbers and, last so that it wins, the comment from a semicolon to the line's end
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class CommandEditorSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a wrapper whose member access is synchronized. This one wrapper is
        /// built when the type is first initialized and is shared by every caller of Default.
        /// </summary>
        private static CommandEditorSettings defaultInstance = ((CommandEditorSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CommandEditorSettings())));
        
        public static CommandEditorSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"('[^']*')")]
        public string mk1 {
            get {
                return ((string)(this["mk1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Brown")]
        public global::System.Drawing.Color mc1 {
            get {
                return ((global::System.Drawing.Color)(this["mc1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Regular")]
        public global::System.Drawing.FontStyle mf1 {
            get {
                return ((global::System.Drawing.FontStyle)(this["mf1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public int mg1 {
            get {
                return ((int)(this["mg1"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"^\s*(CAN|NMT|PDO|SDO|LMT)\.")]
        public string mk2 {
            get {
                return ((string)(this["mk2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Blue")]
        public global::System.Drawing.Color mc2 {
            get {
                return ((global::System.Drawing.Color)(this["mc2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Bold")]
        public global::System.Drawing.FontStyle mf2 {
            get {
                return ((global::System.Drawing.FontStyle)(this["mf2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public int mg2 {
            get {
                return ((int)(this["mg2"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"^\s*\w+\.(\w+)")]
        public string mk3 {
            get {
                return ((string)(this["mk3"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"DarkMagenta")]
        public global::System.Drawing.Color mc3 {
            get {
                return ((global::System.Drawing.Color)(this["mc3"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Regular")]
        public global::System.Drawing.FontStyle mf3 {
            get {
                return ((global::System.Drawing.FontStyle)(this["mf3"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public int mg3 {
            get {
                return ((int)(this["mg3"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"\s([0-9][0-9A-Fa-f]*)\b")]
        public string mk4 {
            get {
                return ((string)(this["mk4"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Red")]
        public global::System.Drawing.Color mc4 {
            get {
                return ((global::System.Drawing.Color)(this["mc4"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Regular")]
        public global::System.Drawing.FontStyle mf4 {
            get {
                return ((global::System.Drawing.FontStyle)(this["mf4"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public int mg4 {
            get {
                return ((int)(this["mg4"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"(;.*)")]
        public string mk5 {
            get {
                return ((string)(this["mk5"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Green")]
        public global::System.Drawing.Color mc5 {
            get {
                return ((global::System.Drawing.Color)(this["mc5"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Italic")]
        public global::System.Drawing.FontStyle mf5 {
            get {
                return ((global::System.Drawing.FontStyle)(this["mf5"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"1")]
        public int mg5 {
            get {
                return ((int)(this["mg5"]));
            }
        }
    }
}
