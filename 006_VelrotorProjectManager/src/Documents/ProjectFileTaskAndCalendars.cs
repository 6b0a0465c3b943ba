namespace Velrotor.ProjectManager.Documents
{
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
    public class task
    {
        
        private taskPart[] partsField;
        
        private string notesField;
        
        private assignment[] assignmentsField;
        
        private work workField;
        
        private work actualWorkField;
        
        private int idField;
        
        private string nameField;
        
        private bool isMilestoneField;
        
        private decimal progressField;
        
        private int lengthUnitField;
        
        private decimal costField;
        
        private decimal actualCostField;
        
        private System.DateTime baseStartField;

        private string resourceNamesField;

        private int parentIdField;

        private string text1Field;

        private string text2Field;

        private string text3Field;

        private bool isCriticalField;
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("part", IsNullable=false)]
        public taskPart[] parts
        {
            get
            {
                return this.partsField;
            }
            set
            {
                this.partsField = value;
            }
        }
        
        /// <remarks/>
        public string notes
        {
            get
            {
                return this.notesField;
            }
            set
            {
                this.notesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public assignment[] assignments
        {
            get
            {
                return this.assignmentsField;
            }
            set
            {
                this.assignmentsField = value;
            }
        }
        
        /// <remarks/>
        public work work
        {
            get
            {
                return this.workField;
            }
            set
            {
                this.workField = value;
            }
        }
        
        /// <remarks/>
        public work actualWork
        {
            get
            {
                return this.actualWorkField;
            }
            set
            {
                this.actualWorkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isMilestone
        {
            get
            {
                return this.isMilestoneField;
            }
            set
            {
                this.isMilestoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal progress
        {
            get
            {
                return this.progressField;
            }
            set
            {
                this.progressField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int lengthUnit
        {
            get
            {
                return this.lengthUnitField;
            }
            set
            {
                this.lengthUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal cost
        {
            get
            {
                return this.costField;
            }
            set
            {
                this.costField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal actualCost
        {
            get
            {
                return this.actualCostField;
            }
            set
            {
                this.actualCostField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("baseStart")]
        public string baseStartString
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.baseStart, System.Xml.XmlDateTimeSerializationMode.Unspecified);
            }
            set
            {
                this.baseStart = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime baseStart
        {
            get
            {
                return this.baseStartField;
            }
            set
            {
                this.baseStartField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resourceNames
        {
            get
            {
                return this.resourceNamesField;
            }
            set
            {
                this.resourceNamesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int parentId
        {
            get
            {
                return this.parentIdField;
            }
            set
            {
                this.parentIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string text1
        {
            get
            {
                return this.text1Field;
            }
            set
            {
                this.text1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string text2
        {
            get
            {
                return this.text2Field;
            }
            set
            {
                this.text2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string text3
        {
            get
            {
                return this.text3Field;
            }
            set
            {
                this.text3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool isCritical
        {
            get
            {
                return this.isCriticalField;
            }
            set
            {
                this.isCriticalField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
    public class workingDayOfWeek
    {
        
        private shift[] shiftsField;
        
        private int dayOfWeekField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public shift[] shifts
        {
            get
            {
                return this.shiftsField;
            }
            set
            {
                this.shiftsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int dayOfWeek
        {
            get
            {
                return this.dayOfWeekField;
            }
            set
            {
                this.dayOfWeekField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
    public class shift
    {
        
        private double hourFromField;
        
        private double hourToField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hourFrom
        {
            get
            {
                return this.hourFromField;
            }
            set
            {
                this.hourFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hourTo
        {
            get
            {
                return this.hourToField;
            }
            set
            {
                this.hourToField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
    public class workingDay
    {
        
        private shift[] shiftsField;
        
        private System.DateTime dayField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public shift[] shifts
        {
            get
            {
                return this.shiftsField;
            }
            set
            {
                this.shiftsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("day")]
        public string dayString
        {
            get
            {
                return System.Xml.XmlConvert.ToString(this.day, System.Xml.XmlDateTimeSerializationMode.Unspecified);
            }
            set
            {
                this.day = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Unspecified);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.DateTime day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ProjectFile.xsd")]
    public class workingCalendar
    {
        
        private workingDay[] daysField;
        
        private workingDayOfWeek[] daysOfWeekField;
        
        private shift[] defaultWorkingTimeField;
        
        private decimal hoursInDayField;
        
        private decimal daysInWeekField;
        
        private decimal daysInMonthField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("day", IsNullable=false)]
        public workingDay[] days
        {
            get
            {
                return this.daysField;
            }
            set
            {
                this.daysField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("dayOfWeek", IsNullable=false)]
        public workingDayOfWeek[] daysOfWeek
        {
            get
            {
                return this.daysOfWeekField;
            }
            set
            {
                this.daysOfWeekField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public shift[] defaultWorkingTime
        {
            get
            {
                return this.defaultWorkingTimeField;
            }
            set
            {
                this.defaultWorkingTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal hoursInDay
        {
            get
            {
                return this.hoursInDayField;
            }
            set
            {
                this.hoursInDayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal daysInWeek
        {
            get
            {
                return this.daysInWeekField;
            }
            set
            {
                this.daysInWeekField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal daysInMonth
        {
            get
            {
                return this.daysInMonthField;
            }
            set
            {
                this.daysInMonthField = value;
            }
        }
    }
}
