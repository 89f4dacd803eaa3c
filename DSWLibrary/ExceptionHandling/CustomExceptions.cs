using System;

namespace Telerik.OpenAccess.DSW.ExceptionHandling
{
    /// <summary>
    /// The wizard's own exceptions.
    /// </summary>
    public static class CustomExceptions
    {
        /// <summary>
        /// The DAL assembly could not be loaded.
        /// </summary>
        public class NullAssemblyReferenceException : Exception
        {
            public NullAssemblyReferenceException()
                : base("The DAL assembly could not be loaded.")
            {
            }
        }
    }
}
