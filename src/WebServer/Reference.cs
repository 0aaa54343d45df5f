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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MSProjectExchangeSoap", Namespace="http://streamline/")]
    public partial class MSProjectExchange : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetProjectsNewOperationCompleted;
        
        /// <remarks/>
        public MSProjectExchange() {
        }
        
        /// <remarks/>
        public event GetProjectsNewCompletedEventHandler GetProjectsNewCompleted;
        
        /// <remarks/>
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.WebRequest request = base.GetWebRequest(uri);
            // Каждый вызов несет токен, полученный при входе через браузер
            request.Headers.Add("Token", ServiceManager.Current.Token ?? string.Empty);
            return request;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/CheckService", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckService() {
            object[] results = this.Invoke("CheckService", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetSystemVersion", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSystemVersion() {
            object[] results = this.Invoke("GetSystemVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetUsers", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicPerson[] GetUsers() {
            object[] results = this.Invoke("GetUsers", new object[0]);
            return ((BasicPerson[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjectTypes", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectType[] GetProjectTypes() {
            object[] results = this.Invoke("GetProjectTypes", new object[0]);
            return ((BasicProjectType[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetDefaultProjectType", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectType GetDefaultProjectType() {
            object[] results = this.Invoke("GetDefaultProjectType", new object[0]);
            return ((BasicProjectType)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetDefaultMilestoneType", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectType GetDefaultMilestoneType() {
            object[] results = this.Invoke("GetDefaultMilestoneType", new object[0]);
            return ((BasicProjectType)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/CompatiblyProjectTypes", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CompatiblyProjectTypes(string parentTypeCode, string childTypeCode) {
            object[] results = this.Invoke("CompatiblyProjectTypes", new object[] {
                        parentTypeCode,
                        childTypeCode});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetSystemDirectories", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicDirectory[] GetSystemDirectories() {
            object[] results = this.Invoke("GetSystemDirectories", new object[0]);
            return ((BasicDirectory[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetSystemDirectoryFieldsByDirectoryTemplate", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicField[] GetSystemDirectoryFieldsByDirectoryTemplate(string templateId) {
            object[] results = this.Invoke("GetSystemDirectoryFieldsByDirectoryTemplate", new object[] {
                        templateId});
            return ((BasicField[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetDirectories", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicDirectory[] GetDirectories() {
            object[] results = this.Invoke("GetDirectories", new object[0]);
            return ((BasicDirectory[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetDirectoryFieldsByDirectoryTemplate", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicDirectoryField[] GetDirectoryFieldsByDirectoryTemplate(string templateId) {
            object[] results = this.Invoke("GetDirectoryFieldsByDirectoryTemplate", new object[] {
                        templateId});
            return ((BasicDirectoryField[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjectsNew", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProject[] GetProjectsNew(string parentId) {
            object[] results = this.Invoke("GetProjectsNew", new object[] {
                        parentId});
            return ((BasicProject[])(results[0]));
        }
        
        /// <remarks/>
        public void GetProjectsNewAsync(string parentId) {
            this.GetProjectsNewAsync(parentId, null);
        }
        
        /// <remarks/>
        public void GetProjectsNewAsync(string parentId, object userState) {
            if ((this.GetProjectsNewOperationCompleted == null)) {
                this.GetProjectsNewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProjectsNewOperationCompleted);
            }
            this.InvokeAsync("GetProjectsNew", new object[] {
                        parentId}, this.GetProjectsNewOperationCompleted, userState);
        }
        
        private void OnGetProjectsNewOperationCompleted(object arg) {
            if ((this.GetProjectsNewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProjectsNewCompleted(this, new GetProjectsNewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjects", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProject[] GetProjects(string rootId, BasicDirectoryFieldAssociation[] projectsFieldsAssociations, BasicDirectoryFieldAssociation[] directoriesFieldsAssociations) {
            object[] results = this.Invoke("GetProjects", new object[] {
                        rootId,
                        projectsFieldsAssociations,
                        directoriesFieldsAssociations});
            return ((BasicProject[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjectsDependencies", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectDependency[] GetProjectsDependencies(string rootId) {
            object[] results = this.Invoke("GetProjectsDependencies", new object[] {
                        rootId});
            return ((BasicProjectDependency[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjectResourcesByRoot", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectResource[] GetProjectResourcesByRoot(string rootId) {
            object[] results = this.Invoke("GetProjectResourcesByRoot", new object[] {
                        rootId});
            return ((BasicProjectResource[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetProjectCostsWithChilds", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BasicProjectCost[] GetProjectCostsWithChilds(string rootId) {
            object[] results = this.Invoke("GetProjectCostsWithChilds", new object[] {
                        rootId});
            return ((BasicProjectCost[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/SendProjects", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendProjects(BasicProject[] projects, BasicProjectDependency[] dependencies, BasicProjectResource[] resources, BasicCost[] costs, bool useDates, bool loadProjectsFields, bool loadDirectoriesFields) {
            object[] results = this.Invoke("SendProjects", new object[] {
                        projects,
                        dependencies,
                        resources,
                        costs,
                        useDates,
                        loadProjectsFields,
                        loadDirectoriesFields});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://streamline/GetOperationProgress", RequestNamespace="http://streamline/", ResponseNamespace="http://streamline/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetOperationProgress(out string error) {
            object[] results = this.Invoke("GetOperationProgress", new object[0]);
            error = ((string)(results[1]));
            return ((int)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void GetProjectsNewCompletedEventHandler(object sender, GetProjectsNewCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetProjectsNewCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetProjectsNewCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public BasicProject[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((BasicProject[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public enum ConstraintType {
        
        /// <remarks/>
        MustStartOn,
        
        /// <remarks/>
        MustFinishOn,
        
        /// <remarks/>
        StartNoEarlerThan,
        
        /// <remarks/>
        StartNoLaterThan,
        
        /// <remarks/>
        FinishNoEarlerThan,
        
        /// <remarks/>
        FinishNoLaterThan,
    }
    
    /// <summary>
    /// Связь колонки MS Project с реквизитом; общая часть ассоциаций реквизитов проектов и справочников.
    /// </summary>
    public interface IBasicFieldAssociation {
        
        string FieldId { get; set; }
        
        int MSProjectFieldId { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicDirectoryFieldValue {
        
        private string idField;
        
        private string directoryIdField;
        
        private string valueField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicField {
        
        private string idField;
        
        private string nameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicDirectoryField {
        
        private string idField;
        
        private string nameField;
        
        private string directoryIdField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public string DirectoryId {
            get {
                return this.directoryIdField;
            }
            set {
                this.directoryIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicDirectory {
        
        private string idField;
        
        private string nameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicPerson {
        
        private string uIDField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string fullNameField;
        
        private string eMailField;
        
        private string companyField;
        
        public string UID {
            get {
                return this.uIDField;
            }
            set {
                this.uIDField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }
        
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicProjectType {
        
        private string codeField;
        
        private string nameField;
        
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicProjectDependency {
        
        private string project1IDField;
        
        private string project2IDField;
        
        private byte dependencyTypeField;
        
        private long lagField;
        
        public string Project1ID {
            get {
                return this.project1IDField;
            }
            set {
                this.project1IDField = value;
            }
        }
        
        public string Project2ID {
            get {
                return this.project2IDField;
            }
            set {
                this.project2IDField = value;
            }
        }
        
        public byte DependencyType {
            get {
                return this.dependencyTypeField;
            }
            set {
                this.dependencyTypeField = value;
            }
        }
        
        public long Lag {
            get {
                return this.lagField;
            }
            set {
                this.lagField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicProjectResource {
        
        private string basicPersonIDField;
        
        private string basicProjectIDField;
        
        private double unitsField;
        
        public string BasicPersonID {
            get {
                return this.basicPersonIDField;
            }
            set {
                this.basicPersonIDField = value;
            }
        }
        
        public string BasicProjectID {
            get {
                return this.basicProjectIDField;
            }
            set {
                this.basicProjectIDField = value;
            }
        }
        
        public double Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicProjectCost {
        
        private string basicProjectIDField;
        
        private string basicPersonIDField;
        
        private System.DateTime dateField;
        
        private double valueField;
        
        public string BasicProjectID {
            get {
                return this.basicProjectIDField;
            }
            set {
                this.basicProjectIDField = value;
            }
        }
        
        public string BasicPersonID {
            get {
                return this.basicPersonIDField;
            }
            set {
                this.basicPersonIDField = value;
            }
        }
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://streamline/")]
    public partial class BasicCost {
        
        private string uIDField;
        
        private System.DateTime dateField;
        
        private double valueField;
        
        public string UID {
            get {
                return this.uIDField;
            }
            set {
                this.uIDField = value;
            }
        }
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
