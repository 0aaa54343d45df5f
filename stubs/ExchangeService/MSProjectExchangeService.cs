// Stand-in for the project-management web service (and its browser sign-in page), for
// development and tests; not the real service.
// The SOAP operations; the data and the rules live in ExchangeState.
using Microsoft.AspNetCore.Http;

namespace ExchangeService
{
    public class MSProjectExchangeService : IMSProjectExchange
    {
        // The add-in sends the token from the sign-in page in this HTTP header with every call.
        private const string TokenHeader = "Token";

        private readonly ExchangeState state;

        private readonly IHttpContextAccessor httpContextAccessor;

        public MSProjectExchangeService(ExchangeState state, IHttpContextAccessor httpContextAccessor)
        {
            this.state = state;
            this.httpContextAccessor = httpContextAccessor;
        }

        public bool CheckService()
        {
            string token = httpContextAccessor.HttpContext?.Request.Headers[TokenHeader].ToString();
            return state.IsTokenValid(token);
        }

        public string GetSystemVersion()
        {
            return state.GetSystemVersion();
        }

        public BasicPerson[] GetUsers()
        {
            return state.GetUsers();
        }

        public BasicProjectType[] GetProjectTypes()
        {
            return state.GetProjectTypes();
        }

        public BasicProjectType GetDefaultProjectType()
        {
            return state.GetDefaultProjectType();
        }

        public BasicProjectType GetDefaultMilestoneType()
        {
            return state.GetDefaultMilestoneType();
        }

        public bool CompatiblyProjectTypes(string parentTypeCode, string childTypeCode)
        {
            return state.CompatiblyProjectTypes(parentTypeCode, childTypeCode);
        }

        public BasicDirectory[] GetSystemDirectories()
        {
            return state.GetSystemDirectories();
        }

        public BasicField[] GetSystemDirectoryFieldsByDirectoryTemplate(string templateId)
        {
            return state.GetSystemDirectoryFieldsByDirectoryTemplate(templateId);
        }

        public BasicDirectory[] GetDirectories()
        {
            return state.GetDirectories();
        }

        public BasicDirectoryField[] GetDirectoryFieldsByDirectoryTemplate(string templateId)
        {
            return state.GetDirectoryFieldsByDirectoryTemplate(templateId);
        }

        public BasicProject[] GetProjectsNew(string parentId)
        {
            return state.GetProjectsNew(parentId);
        }

        public BasicProject[] GetProjects(string rootId, BasicDirectoryFieldAssociation[] projectsFieldsAssociations, BasicDirectoryFieldAssociation[] directoriesFieldsAssociations)
        {
            return state.GetProjects(rootId, projectsFieldsAssociations, directoriesFieldsAssociations);
        }

        public BasicProjectDependency[] GetProjectsDependencies(string rootId)
        {
            return state.GetProjectsDependencies(rootId);
        }

        public BasicProjectResource[] GetProjectResourcesByRoot(string rootId)
        {
            return state.GetProjectResourcesByRoot(rootId);
        }

        public BasicProjectCost[] GetProjectCostsWithChilds(string rootId)
        {
            return state.GetProjectCostsWithChilds(rootId);
        }

        public string SendProjects(BasicProject[] projects, BasicProjectDependency[] dependencies, BasicProjectResource[] resources, BasicCost[] costs, bool useDates, bool loadProjectsFields, bool loadDirectoriesFields)
        {
            return state.SendProjects(projects, dependencies, resources, costs, useDates, loadProjectsFields, loadDirectoriesFields);
        }

        public int GetOperationProgress(out string error)
        {
            return state.GetOperationProgress(out error);
        }
    }
}
