namespace ServerInspector.Properties {
    
    
    /// <summary>
    /// The pictures the forms show, read from ServerInspector.Properties.Resources.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ServerInspector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap home {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("home", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Version {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Version", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Bgr_License {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Bgr_License", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap bottom_copyright {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bottom_copyright", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap bottom_url {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bottom_url", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap folder {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("folder", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap disk_blue {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("disk_blue", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap help2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("help2", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap header_email {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("header_email", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap header_smsnot {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("header_smsnot", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap Information_2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Information_2", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap header_database1 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("header_database1", resourceCulture)));
            }
        }
    }
}
