using System;


namespace Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer
{
    /// <summary>
    /// Structure that holds objectscope name and bool variable indicating whether the dll contains IObjectScope entities
    /// </summary>
    public struct SObjectScope
    {
        private string objectScopeName;

        /// <summary>
        /// Objectscope name, only used in case of an IObjectScopeProvider
        /// </summary>
        public string ObjectScopeName
        {
            get { return objectScopeName; }
            set { objectScopeName = value; }
        }
      

        /// <summary>
        /// Indicates wether the dll contains an ObjectScopeProvider
        /// </summary>
        public Boolean HasObjectScope
        {
            get
            {
                // Any non-empty name counts as having a scope; the name itself is not checked
                // against a type.
                return !string.IsNullOrEmpty(this.ObjectScopeName);
            }
        }

    }
}
