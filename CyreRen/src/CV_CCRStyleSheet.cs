namespace CyreRen {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "2.0.0.0")]
    public static partial class CV_CCRStyleSheet {
        
        private static System.Xml.XPath.XPathNavigator SyncToNavigator(System.Xml.XPath.XPathNavigator param0, System.Xml.XPath.XPathNavigator param1) {
            if ((((param0 != null) 
                        && param0.MoveTo(param1)) == true)) {
                return param0;
            }
            else {
                return param1.Clone();
            }
        }
        
        private static void Execute(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            Root(runtime);
        }
        
        private static void Root(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            output.WriteStartRoot();
            if ((runtime.XsltFunctions.RegisterDecimalFormat(new System.Xml.XmlQualifiedName("", ""), "Infinity", "NaN", ".,%‰0#;-") == 0)) {
                dn(runtime, runtime.ExternalContext.DefaultDataSource);
            }
            output.WriteEndRoot();
        }
        
        private static System.Type[] ebTypes;
        }
}
