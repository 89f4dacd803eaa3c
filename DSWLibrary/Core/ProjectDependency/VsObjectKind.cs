namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// Kinds of Visual Studio projects. The language kinds are handed to the providers; the item
    /// kinds tell which projects can take a generated service. Several names stand for one kind:
    /// the providers' CSharpLibrary and VisualBasicLibrary name the C# and VB web applications,
    /// CSharpWebProject the C# web site.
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

        CSharpLibrary = CSharpWebApplicationProjectType,
        VisualBasicLibrary = WSVBWebApplicationProjectType,
        CSharpWebProject = VSCSharpWebSiteProjectType,
        CS = CSharpWebApplicationProjectType,
        WSCSharpWebApplicationProjectType = CSharpWebApplicationProjectType,
        VisualBasicWeb = WSVBWebApplicationProjectType,
        CSharpWebSite = VSCSharpWebSiteProjectType,
        WebSite_CS = VSCSharpWebSiteProjectType,
        VisualBasicWebSite = VSVBWebSiteProjectType,
        WebSite_VB = VSVBWebSiteProjectType
    }
}
