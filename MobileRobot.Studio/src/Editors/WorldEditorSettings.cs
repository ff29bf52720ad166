/*
 * Three read-only, application-scoped flags, each true by default, tell the world editor whether
 * to show its object, toolbox and main tool strips. They are read through the single shared
 * Default instance.
 */
namespace MobileRobot.Studio.Editors {
    
    
    /// <summary>
    /// Which tool strips the world editor shows
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class WorldEditorSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, when the class is first used. Synchronized wraps it so that calls from
        /// several threads are serialized.
        /// </summary>
        private static WorldEditorSettings defaultInstance = ((WorldEditorSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new WorldEditorSettings())));
        
        public static WorldEditorSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool visibleToolStripObject {
            get {
                // The lookup goes by the string key, so the key must match the property name
                // exactly. The cast assumes the stored value is a bool.
                return ((bool)(this["visibleToolStripObject"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool visibleTooStripToolBox {
            get {
                return ((bool)(this["visibleTooStripToolBox"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"True")]
        public bool visibleToolStripMain {
            get {
                return ((bool)(this["visibleToolStripMain"]));
            }
        }
    }
}
