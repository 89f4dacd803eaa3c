namespace Telerik.OpenAccess.DSW.OpenAccessEntity
{
    using System;

    /// <summary>
    ///	Class that represents a discovered OpenAccess Property
    /// </summary>
    public class Property
    {
        #region Members

        /// <summary>
        /// Called when a new instance of a property is needed.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="propertyIsTitle">Specify whether the current property is a title of the entity.</param>
        /// <param name="propertyIsDescription">Specify whether the current property is a description of the entity.</param>
        /// <param name="returnType">Defines the CLR return type of the current property.</param>
        /// <param name="metaModelObject"><see cref="Object" /> that corresponds to an OpenAccess EntityBase instance.</param>
        /// <param name="parentEntity">Entity <see cref="Type" /> corresponding to the current property. </param>
        /// <param name="isIdentity">Defines if the passed Property is identity.</param>
        public Property(string name, bool propertyIsTitle, bool propertyIsDescription, Type returnType, Object metaModelObject, Type parentEntity, bool isIdentity)
        {
            // Assignment order matters. Name, _metaModelObject and _parentEntity must be set
            // before IsRequired is computed below.
            this.Name = name;
            this.IsTitle = propertyIsTitle;
            this.IsDescription = propertyIsDescription;
            this.ReturnType = returnType;

            this._metaModelObject = metaModelObject;
            this._parentEntity = parentEntity;
            // The lookup uses the parent's short type Name, not its FullName. parentEntity must
            // not be null, or this line throws. The result is fixed at construction, though the
            // public setter can overwrite it later.
            this.IsRequired = MetaDataHelper.IsRequiredProperty(this.Name, this._metaModelObject, this._parentEntity.Name);
            // The identity flag comes from the caller and is not looked up in the meta model. It
            // must agree with the identity list the caller used.
            this.IsIdentity = isIdentity;
        }
        #endregion

        #region Private Members

        private object _metaModelObject = null;
        /// <summary>
        /// This holds the parent type that is needed for the IsRequired lookup in the constructor.
        /// </summary>
        public Type _parentEntity = null;

        #endregion

        #region Public Members
        #region Name

        /// <summary>
        /// Gets the name of the current OpenAccess property.
        /// </summary>
        /// <value>A <see cref="String" /> value representing the name of the current OpenAccess property.</value>
        public string Name { get; private set; }

        #endregion

        #region IsTitle
        /// <summary>
        /// Gets or sets an attribute to specify if the current property is a title of the entity.
        /// </summary>
        /// <value>A <see cref="Boolean"/> value that specifies whether the current property is a title of the entity <see cref="Type"/>.</value>
        public bool IsTitle { get; set; }

        #endregion

        #region IsDescription
        /// <summary>
        /// Gets or sets an attribute to specify if the current property is a description of the entity.
        /// </summary>
        /// <value>A <see cref="Boolean"/> value that specifies whether the current property is a description of the entity <see cref="Type"/>.</value>
        public bool IsDescription { get; set; }

        #endregion

        #region ReturnType
        /// <summary>
        /// Gets or sets the CLR return type of the current property.
        /// </summary>
        /// <value>A <see cref="Type" /> value that specifies the CLR type of the current OpenAccess property.</value>
        public Type ReturnType { get; set; }

        #endregion

        #region IsRequired
        /// <summary>
        /// Gets or sets an attribute that specifies whether the current property is a valid CLR value.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> value that specifies whether a Property value is a valid CLR value. 
        /// <b>True</b> if the current OpenAccess property represents a CLR value and <i>false</i> if the current property is navigable reference.
        /// </value>
        public bool IsRequired { get; set; }
        #endregion

        #region IsIdentity
        /// <summary>
        /// Gets or sets an indcation whether the current <see cref="Property" /> is a member of the identity of the parent entity.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean" /> value that indicates whether the current property is or not a compositiion member of a entity identity.
        /// </value>
        public bool IsIdentity { get; set; }

        #endregion
        #endregion
    }
}
