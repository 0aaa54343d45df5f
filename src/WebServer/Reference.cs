namespace MSProjectCore.WebServer {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public class BasicProject {
        
        private string uIDField;
        
        private string nameField;
        
        private int persentField;
        
        private System.DateTime startDateField;
        
        private System.DateTime endDateField;
        
        private System.DateTime constraintStartDateField;
        
        private System.DateTime constraintEndDateField;
        
        private double durationField;
        
        private int durationUnitField;
        
        private int priorityField;

        private string parentIDField;

        private string calendarNameField;

        private System.Guid calendarIdField;

        private bool visiblyField;

        private string typeCodeField;

        private bool containsChildsField;

        private bool isTemplateField;

        private bool manualField;

        private System.DateTime projectStartDateField;

        private System.Nullable<ConstraintType> constraintField;

        private string responsiblePersonIdField;

        private string delegatedResponsiblePersonIdField;

        private BasicDirectoryFieldValue[] objectDirectoryFieldsValuesField;

        private BasicDirectoryFieldValue[] directoryFieldsValuesField;

        public bool Milestone { get; set; }

        public System.DateTime MilestoneFinish { get; set; }

        public System.Int16 OutlineLevel { get; set; }

        public string OutlineNumber { get; set; }

        public BasicProject() {
            this.ObjectDirectoryFieldsValues = new BasicDirectoryFieldValue[0];
            this.DirectoryFieldsValues = new BasicDirectoryFieldValue[0];
        }
        
        public string UID {
            get {
                return this.uIDField;
            }
            set {
                this.uIDField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int Persent {
            get {
                return this.persentField;
            }
            set {
                this.persentField = value;
            }
        }
        
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public System.DateTime ConstraintStartDate {
            get {
                return this.constraintStartDateField;
            }
            set {
                this.constraintStartDateField = value;
            }
        }
        
        public System.DateTime ConstraintEndDate {
            get {
                return this.constraintEndDateField;
            }
            set {
                this.constraintEndDateField = value;
            }
        }
        
        public double Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public int DurationUnit {
            get {
                return this.durationUnitField;
            }
            set {
                this.durationUnitField = value;
            }
        }

        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public string ParentID {
            get {
                return this.parentIDField;
            }
            set {
                this.parentIDField = value;
            }
        }
        
        public string CalendarName {
            get {
                return this.calendarNameField;
            }
            set {
                this.calendarNameField = value;
            }
        }
        
        public System.Guid CalendarId {
            get {
                return this.calendarIdField;
            }
            set {
                this.calendarIdField = value;
            }
        }
        
        public bool Visibly {
            get {
                return this.visiblyField;
            }
            set {
                this.visiblyField = value;
            }
        }
        
        public string TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        public bool ContainsChilds {
            get {
                return this.containsChildsField;
            }
            set {
                this.containsChildsField = value;
            }
        }
        
        public bool IsTemplate {
            get {
                return this.isTemplateField;
            }
            set {
                this.isTemplateField = value;
            }
        }
        
        public bool Manual {
            get {
                return this.manualField;
            }
            set {
                this.manualField = value;
            }
        }
        
        public System.DateTime ProjectStartDate {
            get {
                return this.projectStartDateField;
            }
            set {
                this.projectStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ConstraintType> Constraint {
            get {
                return this.constraintField;
            }
            set {
                this.constraintField = value;
            }
        }

        public string ResponsiblePersonId {
            get {
                return this.responsiblePersonIdField;
            }
            set {
                this.responsiblePersonIdField = value;
            }
        }

        public string DelegatedResponsiblePersonId {
            get {
                return this.delegatedResponsiblePersonIdField;
            }
            set {
                this.delegatedResponsiblePersonIdField = value;
            }
        }

        public BasicDirectoryFieldValue[] ObjectDirectoryFieldsValues {
            get {
                return this.objectDirectoryFieldsValuesField;
            }
            set {
                this.objectDirectoryFieldsValuesField = value;
            }
        }
        
        public BasicDirectoryFieldValue[] DirectoryFieldsValues {
            get {
                return this.directoryFieldsValuesField;
            }
            set {
                this.directoryFieldsValuesField = value;
            }
        }
    }


    public class BasicObjectDirectoryFieldValue
    {

        public string Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public class BasicDirectoryFieldAssociation : IBasicFieldAssociation {
        
        private string fieldIdField;

        private int mSProjectFieldIdField;

        private string directoryIdField;

        public string FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        public int MSProjectFieldId {
            get {
                return this.mSProjectFieldIdField;
            }
            set {
                this.mSProjectFieldIdField = value;
            }
        }

        public string DirectoryId {
            get {
                return this.directoryIdField;
            }
            set {
                this.directoryIdField = value;
            }
        }
    }

    public class Settings
    {
        public Settings()
        {
            FieldsAssociations = new System.Collections.Generic.List<BasicDirectoryFieldAssociation>();
            DirectoryFieldsAssociations = new System.Collections.Generic.List<BasicDirectoryFieldAssociation>();
        }

        public System.Collections.Generic.List<BasicDirectoryFieldAssociation> FieldsAssociations { get; set; }

        public System.Collections.Generic.List<BasicDirectoryFieldAssociation> DirectoryFieldsAssociations { get; set; }

    }
}
