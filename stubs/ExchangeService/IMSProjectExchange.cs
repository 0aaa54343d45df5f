// Stand-in for the project-management web service (and its browser sign-in page), for
// development and tests; not the real service.
// The SOAP contract: every operation of the add-in's client proxy, with the same names,
// parameter names, types and SOAPAction values.
using System.ServiceModel;

namespace ExchangeService
{
    [ServiceContract(Name = "MSProjectExchangeSoap", Namespace = Wire.Namespace)]
    public interface IMSProjectExchange
    {
        [OperationContract(Action = Wire.Namespace + "CheckService")]
        bool CheckService();

        [OperationContract(Action = Wire.Namespace + "GetSystemVersion")]
        string GetSystemVersion();

        [OperationContract(Action = Wire.Namespace + "GetUsers")]
        BasicPerson[] GetUsers();

        [OperationContract(Action = Wire.Namespace + "GetProjectTypes")]
        BasicProjectType[] GetProjectTypes();

        [OperationContract(Action = Wire.Namespace + "GetDefaultProjectType")]
        BasicProjectType GetDefaultProjectType();

        [OperationContract(Action = Wire.Namespace + "GetDefaultMilestoneType")]
        BasicProjectType GetDefaultMilestoneType();

        [OperationContract(Action = Wire.Namespace + "CompatiblyProjectTypes")]
        bool CompatiblyProjectTypes(string parentTypeCode, string childTypeCode);

        [OperationContract(Action = Wire.Namespace + "GetSystemDirectories")]
        BasicDirectory[] GetSystemDirectories();

        [OperationContract(Action = Wire.Namespace + "GetSystemDirectoryFieldsByDirectoryTemplate")]
        BasicField[] GetSystemDirectoryFieldsByDirectoryTemplate(string templateId);

        [OperationContract(Action = Wire.Namespace + "GetDirectories")]
        BasicDirectory[] GetDirectories();

        [OperationContract(Action = Wire.Namespace + "GetDirectoryFieldsByDirectoryTemplate")]
        BasicDirectoryField[] GetDirectoryFieldsByDirectoryTemplate(string templateId);

        [OperationContract(Action = Wire.Namespace + "GetProjectsNew")]
        BasicProject[] GetProjectsNew(string parentId);

        [OperationContract(Action = Wire.Namespace + "GetProjects")]
        BasicProject[] GetProjects(string rootId, BasicDirectoryFieldAssociation[] projectsFieldsAssociations, BasicDirectoryFieldAssociation[] directoriesFieldsAssociations);

        [OperationContract(Action = Wire.Namespace + "GetProjectsDependencies")]
        BasicProjectDependency[] GetProjectsDependencies(string rootId);

        [OperationContract(Action = Wire.Namespace + "GetProjectResourcesByRoot")]
        BasicProjectResource[] GetProjectResourcesByRoot(string rootId);

        [OperationContract(Action = Wire.Namespace + "GetProjectCostsWithChilds")]
        BasicProjectCost[] GetProjectCostsWithChilds(string rootId);

        [OperationContract(Action = Wire.Namespace + "SendProjects")]
        string SendProjects(BasicProject[] projects, BasicProjectDependency[] dependencies, BasicProjectResource[] resources, BasicCost[] costs, bool useDates, bool loadProjectsFields, bool loadDirectoriesFields);

        [OperationContract(Action = Wire.Namespace + "GetOperationProgress")]
        int GetOperationProgress(out string error);
    }
}
