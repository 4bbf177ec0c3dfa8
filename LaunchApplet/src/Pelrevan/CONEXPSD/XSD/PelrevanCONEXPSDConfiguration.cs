#pragma warning disable 1591

namespace Pelrevan.CONEXPSD.XSD {
    using System.Xml.Serialization;


    /// <remarks>
    /// The applet configuration file (Config/Pelrevan.CONEXPSD.Configuration.xml).
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class PelrevanCONEXPSDConfiguration {

        private PelrevanCONEXPSDConfigurationInstrumentInformation instrumentInformationField;

        private PelrevanCONEXPSDConfigurationModels modelsField;

        private PelrevanCONEXPSDConfigurationCharts chartsField;

        private PelrevanCONEXPSDConfigurationDiagnostics diagnosticsField;

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationInstrumentInformation InstrumentInformation {
            get {
                return this.instrumentInformationField;
            }
            set {
                this.instrumentInformationField = value;
            }
        }

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationModels Models {
            get {
                return this.modelsField;
            }
            set {
                this.modelsField = value;
            }
        }

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationCharts Charts {
            get {
                return this.chartsField;
            }
            set {
                this.chartsField = value;
            }
        }

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationDiagnostics Diagnostics {
            get {
                return this.diagnosticsField;
            }
            set {
                this.diagnosticsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationInstrumentInformation {

        private int pollingIntervalField;

        /// <remarks>Milliseconds between two polls of the controller.</remarks>
        public int PollingInterval {
            get {
                return this.pollingIntervalField;
            }
            set {
                this.pollingIntervalField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationModels {

        private PelrevanCONEXPSDConfigurationModelsInstrumentInfo instrumentInfoField;

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationModelsInstrumentInfo InstrumentInfo {
            get {
                return this.instrumentInfoField;
            }
            set {
                this.instrumentInfoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationModelsInstrumentInfo {

        private string instrumentTypeField;

        /// <remarks/>
        public string InstrumentType {
            get {
                return this.instrumentTypeField;
            }
            set {
                this.instrumentTypeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationCharts {

        private PelrevanCONEXPSDConfigurationChartsConfiguration configurationField;

        private PelrevanCONEXPSDConfigurationChartsPositions positionsField;

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationChartsConfiguration Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }

        /// <remarks/>
        public PelrevanCONEXPSDConfigurationChartsPositions Positions {
            get {
                return this.positionsField;
            }
            set {
                this.positionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationChartsConfiguration {

        private int bufferDepthField;

        /// <remarks>Number of readings the chart shows.</remarks>
        public int BufferDepth {
            get {
                return this.bufferDepthField;
            }
            set {
                this.bufferDepthField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationChartsPositions {

        private double yMinField;

        private double yMaxField;

        /// <remarks>Lower end of the position chart.</remarks>
        public double YMin {
            get {
                return this.yMinField;
            }
            set {
                this.yMinField = value;
            }
        }

        /// <remarks>Upper end of the position chart.</remarks>
        public double YMax {
            get {
                return this.yMaxField;
            }
            set {
                this.yMaxField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PelrevanCONEXPSDConfigurationDiagnostics {

        private int delayField;

        /// <remarks>Milliseconds between two lines of a command file.</remarks>
        public int Delay {
            get {
                return this.delayField;
            }
            set {
                this.delayField = value;
            }
        }
    }
}
#pragma warning restore 1591
