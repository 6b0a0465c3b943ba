namespace Velrotor.ProjectManager.Documents {
  using System.Xml.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ProjectFile.xsd")]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ProjectFile.xsd", IsNullable=false)]
  public partial class projectChartDocument {
    
    private project projectField;
    
    private resource[] resourcesField;
    
    private nationalSettings nationalSettingsField;
    
    private chartSettings chartSettingsField;
    
    /// <remarks/>
    public project project {
      get {
        return this.projectField;
      }
      set {
        this.projectField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
    public resource[] resources {
      get {
        return this.resourcesField;
      }
      set {
        this.resourcesField = value;
      }
    }
    
    /// <remarks/>
    public nationalSettings nationalSettings {
      get {
        return this.nationalSettingsField;
      }
      set {
        this.nationalSettingsField = value;
      }
    }
    
    /// <remarks/>
    public chartSettings chartSettings {
      get {
        return this.chartSettingsField;
      }
      set {
        this.chartSettingsField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class project {
    
    private link[] linksField;
    
    private workingCalendar calendarField;
    
    private task[] tasksField;
    
    private string nameField;
    
    private System.DateTime startField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
    public link[] links {
      get {
        return this.linksField;
      }
      set {
        this.linksField = value;
      }
    }
    
    /// <remarks/>
    public workingCalendar calendar {
      get {
        return this.calendarField;
      }
      set {
        this.calendarField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
    public task[] tasks {
      get {
        return this.tasksField;
      }
      set {
        this.tasksField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
      get {
        return this.nameField;
      }
      set {
        this.nameField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="start")]
    public string startString {
      get {
        return System.Xml.XmlConvert.ToString(this.start, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
      set {
        this.start = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.DateTime start {
      get {
        return this.startField;
      }
      set {
        this.startField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class link {
    
    private int predecessorIdField;
    
    private int successorIdField;
    
    private int typeField;
    
    /// <remarks/>
    public int predecessorId {
      get {
        return this.predecessorIdField;
      }
      set {
        this.predecessorIdField = value;
      }
    }
    
    /// <remarks/>
    public int successorId {
      get {
        return this.successorIdField;
      }
      set {
        this.successorIdField = value;
      }
    }
    
    /// <remarks/>
    public int type {
      get {
        return this.typeField;
      }
      set {
        this.typeField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class chartSettings {
    
    private string themeNameField;
    
    private System.DateTime timescaleStartDateField;
    
    private int timescaleZoomField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string themeName {
      get {
        return this.themeNameField;
      }
      set {
        this.themeNameField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="timescaleStartDate")]
    public string timescaleStartDateString {
      get {
        return System.Xml.XmlConvert.ToString(this.timescaleStartDate, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
      set {
        this.timescaleStartDate = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.DateTime timescaleStartDate {
      get {
        return this.timescaleStartDateField;
      }
      set {
        this.timescaleStartDateField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int timescaleZoom {
      get {
        return this.timescaleZoomField;
      }
      set {
        this.timescaleZoomField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class nationalSettings {
    
    private int currencyPositivePatternField;
    
    private string currencySymbolField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int currencyPositivePattern {
      get {
        return this.currencyPositivePatternField;
      }
      set {
        this.currencyPositivePatternField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string currencySymbol {
      get {
        return this.currencySymbolField;
      }
      set {
        this.currencySymbolField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class rate {
    
    private decimal valueField;
    
    private int unitField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal value {
      get {
        return this.valueField;
      }
      set {
        this.valueField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int unit {
      get {
        return this.unitField;
      }
      set {
        this.unitField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class resource {
    
    private rate standardRateField;
    
    private int idField;
    
    private string nameField;
    
    private decimal perUseCostField;
    
    private int resourceTypeField;
    
    private decimal availableUnitsField;
    
    /// <remarks/>
    public rate standardRate {
      get {
        return this.standardRateField;
      }
      set {
        this.standardRateField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int id {
      get {
        return this.idField;
      }
      set {
        this.idField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
      get {
        return this.nameField;
      }
      set {
        this.nameField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal perUseCost {
      get {
        return this.perUseCostField;
      }
      set {
        this.perUseCostField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int resourceType {
      get {
        return this.resourceTypeField;
      }
      set {
        this.resourceTypeField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal availableUnits {
      get {
        return this.availableUnitsField;
      }
      set {
        this.availableUnitsField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class work {
    
    private int unitField;
    
    private decimal valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int unit {
      get {
        return this.unitField;
      }
      set {
        this.unitField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal value {
      get {
        return this.valueField;
      }
      set {
        this.valueField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class assignment {
    
    private int taskIdField;
    
    private int resourceIdField;
    
    private decimal unitsField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int taskId {
      get {
        return this.taskIdField;
      }
      set {
        this.taskIdField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int resourceId {
      get {
        return this.resourceIdField;
      }
      set {
        this.resourceIdField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal units {
      get {
        return this.unitsField;
      }
      set {
        this.unitsField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
  public partial class taskPart {
    
    private decimal lengthField;
    
    private System.DateTime startField;
    
    private System.DateTime finishField;
    
    /// <remarks/>
    public decimal length {
      get {
        return this.lengthField;
      }
      set {
        this.lengthField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="start")]
    public string startString {
      get {
        return System.Xml.XmlConvert.ToString(this.start, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
      set {
        this.start = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.DateTime start {
      get {
        return this.startField;
      }
      set {
        this.startField = value;
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="finish")]
    public string finishString {
      get {
        return System.Xml.XmlConvert.ToString(this.finish, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
      set {
        this.finish = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
      }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.DateTime finish {
      get {
        return this.finishField;
      }
      set {
        this.finishField = value;
      }
    }
  }
}
