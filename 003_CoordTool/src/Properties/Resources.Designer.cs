namespace CoordTool.Properties {


    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CoordTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap metacontact_online {
            get {
                object obj = ResourceManager.GetObject("metacontact_online", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string strFailedtoRead {
            get {
                return ResourceManager.GetString("strFailedtoRead", resourceCulture);
            }
        }
        
        internal static string strFileNotExist {
            get {
                return ResourceManager.GetString("strFileNotExist", resourceCulture);
            }
        }
        
        internal static string strFinishedPointCount {
            get {
                return ResourceManager.GetString("strFinishedPointCount", resourceCulture);
            }
        }
        
        internal static string strIncorrectformat {
            get {
                return ResourceManager.GetString("strIncorrectformat", resourceCulture);
            }
        }
        
        internal static string strInvalidInput {
            get {
                return ResourceManager.GetString("strInvalidInput", resourceCulture);
            }
        }
        
        internal static string strNotice {
            get {
                return ResourceManager.GetString("strNotice", resourceCulture);
            }
        }
        
        internal static string strPleaseSetPara {
            get {
                return ResourceManager.GetString("strPleaseSetPara", resourceCulture);
            }
        }
    }
}
