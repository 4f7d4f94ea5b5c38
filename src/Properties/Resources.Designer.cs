namespace SYNOLOR.Properties {
    using System;

    /// <summary>
    /// 强类型资源类，对应 Resources.resx。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SYNOLOR.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>数据库文件名（不含 .mdb），程序目录下</summary>
        internal static string databasename {
            get { return ResourceManager.GetString("databasename", resourceCulture); }
        }

        /// <summary>数据库密码</summary>
        internal static string dbpwd {
            get { return ResourceManager.GetString("dbpwd", resourceCulture); }
        }

        /// <summary>FileUtils.ZipFile/unZipFile 的压缩包密码（两方法目前无调用）</summary>
        internal static string zippassword {
            get { return ResourceManager.GetString("zippassword", resourceCulture); }
        }

        /// <summary>选择提名渠道6时要求输入的密码的SHA-256值（小写十六进制；该渠道仅在 AppConfig.xml 中 Blank 为 true 时列出）</summary>
        internal static string qudaoPassword {
            get { return ResourceManager.GetString("qudaoPassword", resourceCulture); }
        }

        /// <summary>推荐规则文档（.xps）的路径</summary>
        internal static string readContent {
            get { return ResourceManager.GetString("readContent", resourceCulture); }
        }

        /// <summary>打印用推荐规则文档的路径，在程序目录下</summary>
        internal static string printContent1 {
            get { return ResourceManager.GetString("printContent1", resourceCulture); }
        }
    }
}
