namespace OrderMemory.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public Settings() {
        }

        // Singleton 用のメンバー変数。
        // パフォーマンスが考慮されて設計されたものではありません。
        // ニュートラル格納モデルにより正しい結果を取得するには、
		// 単一のメンバー アクセス変数を使用してください。
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
    }
}
