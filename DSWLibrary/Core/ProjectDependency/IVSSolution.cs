using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.DSW.Core.ProjectDependency
{
    /// <summary>
    /// The loaded solution.
    /// </summary>
    public interface IVSSolution
    {
        List<IVsObject> Items { get; }

        /// <summary>
        /// True when the solution holds a project; otherwise calls noProjectsAction and returns false.
        /// </summary>
        bool CheckSolutionProjects(Action noProjectsAction);
    }
}
