/*
 * Wraps each project of the host's solution in a VsProject once, at construction, and exposes them
 * as the solution's items. Later changes to the solution are not reflected in the list.
 */
using System;
using System.Collections.Generic;
using EnvDTE;

namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// The host's solution, with one VsProject per project.
    /// </summary>
    public class VsSolution : IVSSolution
    {
        private List<IVsObject> items = new List<IVsObject>();

        public VsSolution(Solution solution)
        {
            foreach (Project project in solution.Projects)
            {
                items.Add(new VsProject(project));
            }
        }

        #region IVSSolution Members

        public List<IVsObject> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The callback runs only when the list is empty, as for a solution with no projects; with
        /// any project it is never invoked.
        /// </summary>
        public bool CheckSolutionProjects(Action noProjectsAction)
        {
            if (items.Count > 0)
            {
                return true;
            }
            noProjectsAction();
            return false;
        }

        #endregion
    }
}
