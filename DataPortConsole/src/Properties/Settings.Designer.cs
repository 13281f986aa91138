namespace DataPortConsole.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CheckUpdateOnLoad
        {
            get
            {
                return ((bool)(this["CheckUpdateOnLoad"]));
            }
            set
            {
                this["CheckUpdateOnLoad"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowDatabaseProperties
        {
            get
            {
                return ((bool)(this["DocShowDatabaseProperties"]));
            }
            set
            {
                this["DocShowDatabaseProperties"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowForeignKeys
        {
            get
            {
                return ((bool)(this["DocShowForeignKeys"]));
            }
            set
            {
                this["DocShowForeignKeys"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowIndexes
        {
            get
            {
                return ((bool)(this["DocShowIndexes"]));
            }
            set
            {
                this["DocShowIndexes"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowPrimaryKey
        {
            get
            {
                return ((bool)(this["DocShowPrimaryKey"]));
            }
            set
            {
                this["DocShowPrimaryKey"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowRowCount
        {
            get
            {
                return ((bool)(this["DocShowRowCount"]));
            }
            set
            {
                this["DocShowRowCount"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowSqlCreate
        {
            get
            {
                return ((bool)(this["DocShowSqlCreate"]));
            }
            set
            {
                this["DocShowSqlCreate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DocShowUniqueConstraints
        {
            get
            {
                return ((bool)(this["DocShowUniqueConstraints"]));
            }
            set
            {
                this["DocShowUniqueConstraints"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Microsoft Sans Serif, 8.25pt")]
        public global::System.Drawing.Font GridFont
        {
            get
            {
                return ((global::System.Drawing.Font)(this["GridFont"]));
            }
            set
            {
                this["GridFont"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InstallPending
        {
            get
            {
                return ((bool)(this["InstallPending"]));
            }
            set
            {
                this["InstallPending"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InstallerFilesToDelete
        {
            get
            {
                return ((string)(this["InstallerFilesToDelete"]));
            }
            set
            {
                this["InstallerFilesToDelete"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public int MsgLstDescriptionWidth
        {
            get
            {
                return ((int)(this["MsgLstDescriptionWidth"]));
            }
            set
            {
                this["MsgLstDescriptionWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NumberGridRows
        {
            get
            {
                return ((bool)(this["NumberGridRows"]));
            }
            set
            {
                this["NumberGridRows"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("150")]
        public int QueryFormSplitDistance
        {
            get
            {
                return ((int)(this["QueryFormSplitDistance"]));
            }
            set
            {
                this["QueryFormSplitDistance"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ServerAddressType
        {
            get
            {
                return ((int)(this["ServerAddressType"]));
            }
            set
            {
                this["ServerAddressType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string ServerIPAddress
        {
            get
            {
                return ((string)(this["ServerIPAddress"]));
            }
            set
            {
                this["ServerIPAddress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5001")]
        public decimal ServerPort
        {
            get
            {
                return ((decimal)(this["ServerPort"]));
            }
            set
            {
                this["ServerPort"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowDialogOnNewVersion
        {
            get
            {
                return ((bool)(this["ShowDialogOnNewVersion"]));
            }
            set
            {
                this["ShowDialogOnNewVersion"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowHomePageAtStartup
        {
            get
            {
                return ((bool)(this["ShowHomePageAtStartup"]));
            }
            set
            {
                this["ShowHomePageAtStartup"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlCeFileName
        {
            get
            {
                return ((string)(this["SqlCeFileName"]));
            }
            set
            {
                this["SqlCeFileName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Courier New, 9.75pt")]
        public global::System.Drawing.Font SqlEditorFont
        {
            get
            {
                return ((global::System.Drawing.Font)(this["SqlEditorFont"]));
            }
            set
            {
                this["SqlEditorFont"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SqlSrvAuthentication
        {
            get
            {
                return ((int)(this["SqlSrvAuthentication"]));
            }
            set
            {
                this["SqlSrvAuthentication"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlSrvDatabase
        {
            get
            {
                return ((string)(this["SqlSrvDatabase"]));
            }
            set
            {
                this["SqlSrvDatabase"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string SqlSrvServerName
        {
            get
            {
                return ((string)(this["SqlSrvServerName"]));
            }
            set
            {
                this["SqlSrvServerName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlSrvUserName
        {
            get
            {
                return ((string)(this["SqlSrvUserName"]));
            }
            set
            {
                this["SqlSrvUserName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SqlSrvVersion
        {
            get
            {
                return ((int)(this["SqlSrvVersion"]));
            }
            set
            {
                this["SqlSrvVersion"] = value;
            }
        }

        /// <summary>
        /// Where the SQL Server stand-in keeps its databases; empty for a folder in the user's
        /// application data.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlSrvDataFolder
        {
            get
            {
                return ((string)(this["SqlSrvDataFolder"]));
            }
            set
            {
                this["SqlSrvDataFolder"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TableAutoCommitMode
        {
            get
            {
                return ((bool)(this["TableAutoCommitMode"]));
            }
            set
            {
                this["TableAutoCommitMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TransferSchemaOlny
        {
            get
            {
                return ((bool)(this["TransferSchemaOlny"]));
            }
            set
            {
                this["TransferSchemaOlny"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TransferStopOnError
        {
            get
            {
                return ((bool)(this["TransferStopOnError"]));
            }
            set
            {
                this["TransferStopOnError"] = value;
            }
        }
    }
}
