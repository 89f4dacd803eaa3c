/*
 * Holds settings as a plain mutable object that fulfils two contracts: a namespace and name for
 * IProviderParameter, and a namespace and project kind for IDalEditorParameter.
 */
using Telerik.OpenAccess.DSW.Providers.Parameters;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;


namespace Telerik.OpenAccess.DSW.Providers.APS
{
  public class ATOMPubProviderParameter : IProviderParameter, IDalEditorParameter
  {
    #region IProviderParameter Members
    /// <summary>
    /// The string fields start null, and each setter stores the value unchanged, without checks.
    /// </summary>
    private string nameSpace;
    public string NameSpace
    {
      get { return nameSpace; }
      set { nameSpace = value; }
    }
    private string name;
    public string Name
    {
      get { return name; }
      set { name = value; }
    }
    #endregion

    #region IDalEditorParameter Members
    private string dalNameSpace;
    public string DalNameSpace
    {
      get { return dalNameSpace; }
      set { dalNameSpace = value; }
    }
    /// <summary>
    /// Holds the enum's default value until DalProjectKind is set.
    /// </summary>
    private VsObjectKind dalProjectKind;
    public VsObjectKind DalProjectKind
    {
      get { return dalProjectKind; }
      set { dalProjectKind = value; }
    }
    #endregion
  }
}
