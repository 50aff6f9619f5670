namespace QUADATIA.CoordLib.Properties {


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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QUADATIA.CoordLib.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string MsgCassiniSoldner {
            get {
                return ResourceManager.GetString("MsgCassiniSoldner", resourceCulture);
            }
        }
        
        internal static string MsgDoubleStereographic {
            get {
                return ResourceManager.GetString("MsgDoubleStereographic", resourceCulture);
            }
        }
        
        internal static string MsgGuass {
            get {
                return ResourceManager.GetString("MsgGuass", resourceCulture);
            }
        }
        
        internal static string MsgGuass3 {
            get {
                return ResourceManager.GetString("MsgGuass3", resourceCulture);
            }
        }
        
        internal static string MsgGuass6 {
            get {
                return ResourceManager.GetString("MsgGuass6", resourceCulture);
            }
        }
        
        internal static string MSgHungarian {
            get {
                return ResourceManager.GetString("MSgHungarian", resourceCulture);
            }
        }
        
        internal static string MsgLambert1CCP {
            get {
                return ResourceManager.GetString("MsgLambert1CCP", resourceCulture);
            }
        }
        
        internal static string MsgLambert2CCP {
            get {
                return ResourceManager.GetString("MsgLambert2CCP", resourceCulture);
            }
        }
        
        internal static string MsgMecator {
            get {
                return ResourceManager.GetString("MsgMecator", resourceCulture);
            }
        }
        
        internal static string MsgMecatorHotineOblique {
            get {
                return ResourceManager.GetString("MsgMecatorHotineOblique", resourceCulture);
            }
        }
        
        internal static string MsgMecatorOblique {
            get {
                return ResourceManager.GetString("MsgMecatorOblique", resourceCulture);
            }
        }
        
        internal static string MsgObliqueStereographic {
            get {
                return ResourceManager.GetString("MsgObliqueStereographic", resourceCulture);
            }
        }
        
        internal static string MsgTransverseMercator {
            get {
                return ResourceManager.GetString("MsgTransverseMercator", resourceCulture);
            }
        }
        
        internal static string MsgTransverseMercatorSouth {
            get {
                return ResourceManager.GetString("MsgTransverseMercatorSouth", resourceCulture);
            }
        }
        
        internal static string MsgWeb_Mecator {
            get {
                return ResourceManager.GetString("MsgWeb_Mecator", resourceCulture);
            }
        }
        
        internal static string txtCenterX0 {
            get {
                return ResourceManager.GetString("txtCenterX0", resourceCulture);
            }
        }
        
        internal static string txtCenterY0 {
            get {
                return ResourceManager.GetString("txtCenterY0", resourceCulture);
            }
        }
        
        internal static string txtCentralLatitude {
            get {
                return ResourceManager.GetString("txtCentralLatitude", resourceCulture);
            }
        }
        
        internal static string txtCentralMeridan {
            get {
                return ResourceManager.GetString("txtCentralMeridan", resourceCulture);
            }
        }
        
        internal static string txtDX {
            get {
                return ResourceManager.GetString("txtDX", resourceCulture);
            }
        }
        
        internal static string txtDY {
            get {
                return ResourceManager.GetString("txtDY", resourceCulture);
            }
        }
        
        internal static string txtDZ {
            get {
                return ResourceManager.GetString("txtDZ", resourceCulture);
            }
        }
        
        internal static string txtFalseEast {
            get {
                return ResourceManager.GetString("txtFalseEast", resourceCulture);
            }
        }
        
        internal static string txtFalseNorth {
            get {
                return ResourceManager.GetString("txtFalseNorth", resourceCulture);
            }
        }
        
        internal static string txtK {
            get {
                return ResourceManager.GetString("txtK", resourceCulture);
            }
        }
        
        internal static string txtLat1 {
            get {
                return ResourceManager.GetString("txtLat1", resourceCulture);
            }
        }
        
        internal static string txtLat2 {
            get {
                return ResourceManager.GetString("txtLat2", resourceCulture);
            }
        }
        
        internal static string txtLatitude {
            get {
                return ResourceManager.GetString("txtLatitude", resourceCulture);
            }
        }
        
        internal static string txtLongitude {
            get {
                return ResourceManager.GetString("txtLongitude", resourceCulture);
            }
        }
        
        internal static string txtPrjHeight {
            get {
                return ResourceManager.GetString("txtPrjHeight", resourceCulture);
            }
        }
        
        internal static string txtProjectionLat {
            get {
                return ResourceManager.GetString("txtProjectionLat", resourceCulture);
            }
        }
        
        internal static string txtProjectionLon {
            get {
                return ResourceManager.GetString("txtProjectionLon", resourceCulture);
            }
        }
        
        internal static string txtRoatation {
            get {
                return ResourceManager.GetString("txtRoatation", resourceCulture);
            }
        }
        
        internal static string txtRX {
            get {
                return ResourceManager.GetString("txtRX", resourceCulture);
            }
        }
        
        internal static string txtRY {
            get {
                return ResourceManager.GetString("txtRY", resourceCulture);
            }
        }
        
        internal static string txtRZ {
            get {
                return ResourceManager.GetString("txtRZ", resourceCulture);
            }
        }
        
        internal static string txtScale {
            get {
                return ResourceManager.GetString("txtScale", resourceCulture);
            }
        }
        
        internal static string txtX0 {
            get {
                return ResourceManager.GetString("txtX0", resourceCulture);
            }
        }
        
        internal static string txtY0 {
            get {
                return ResourceManager.GetString("txtY0", resourceCulture);
            }
        }
        
        internal static string txtZ0 {
            get {
                return ResourceManager.GetString("txtZ0", resourceCulture);
            }
        }
    }
}
