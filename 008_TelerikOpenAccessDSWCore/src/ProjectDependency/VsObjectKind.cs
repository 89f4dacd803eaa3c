namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// Kinds of Visual Studio projects. The language kinds are handed to the providers; the item
    /// kinds tell which projects can take a generated service. Several names stand for one kind.
    /// </summary>
    public enum VsObjectKind
    {
        CSharpProjectType,
        VBProjectType,
        CSharpClassLibraryProjectType,
        VBClassLibraryProjectType,
        CSharpWebApplicationProjectType,
        WSVBWebApplicationProjectType,
        VSCSharpWebSiteProjectType,
        VSVBWebSiteProjectType,
        WSVBWebApplicationWinFxProjectType,
        CSharpWinFxProjectType,
        VBWinFxProjectType,
        WebProject,
        WebDeploymentProject,
        WebSiteProject,
        Rssp,

        CSharpLibrary = CSharpClassLibraryProjectType,
        VisualBasicLibrary = VBClassLibraryProjectType,
        CSharpWebProject = CSharpWebApplicationProjectType,
        CS = CSharpWebApplicationProjectType,
        WSCSharpWebApplicationProjectType = CSharpWebApplicationProjectType,
        VisualBasicWeb = WSVBWebApplicationProjectType,
        CSharpWebSite = VSCSharpWebSiteProjectType,
        WebSite_CS = VSCSharpWebSiteProjectType,
        VisualBasicWebSite = VSVBWebSiteProjectType,
        WebSite_VB = VSVBWebSiteProjectType
    }
}
