/*
 * Second wizard step: loads the DAL's temporary copy, offers each context type found in it as a
 * domain model, and lists the chosen model's entities as check boxes. Choosing a model runs a
 * DomainModelDiscoverer over the copy, keeps its entities both here and on the shared IDAL, and
 * checks them all. Later steps read Discoverer, Entities, SelectedEntities and SelectedModel from
 * this form through the helper; moving on needs a model and at least one checked entity, and
 * creates the data-service step in slot 2.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.DSW.Core;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer.DomainModel;
using Telerik.OpenAccess.DSW.Presenter.IViews;

namespace DSWAddIn
{
    /// <summary>
    /// Second step: the domain model of the DAL and the entities to expose.
    /// </summary>
    public class DiscovererChooser : FormBase
    {
        private IDAL dal;
        private WizardStepsHelper helper;
        private List<DomainModel> models = new List<DomainModel>();
        private ComboBox modelList = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckedListBox entityList = new CheckedListBox { CheckOnClick = true, Height = 200 };
        private DiscovereType discovereType = DiscovereType.ByModel;
        private IDiscoverer discoverer;
        private List<IEntity> entities = new List<IEntity>();

        public DiscovererChooser(IDAL dal, IVsObject outputProject, IVsObject inputProject, WizardStepsHelper helper, IAddin addin)
        {
            this.dal = dal;
            this.helper = helper;
            Name = "DiscovererChooser";
            Text = "Domain model";

            // The domain models are the contexts in the DAL's temporary copy.
            string configFilePath = Connect.GetConfigFilePath((Project)inputProject.OriginalObject);
            foreach (Type type in Assembly.LoadFile(dal.TempPath).GetTypes())
            {
                // Only a type whose direct base type is named OpenAccessContext counts; the test
                // compares the simple name, not the namespace, and a type deriving from such a
                // context is not picked.
                if (type.BaseType != null && type.BaseType.Name.Equals("OpenAccessContext"))
                {
                    // models and modelList.Items grow together, so combo index i stands for
                    // models[i], which SelectedModel relies on.
                    models.Add(new DomainModel(type, configFilePath));
                    modelList.Items.Add(type.FullName);
                }
            }
            // The handler is attached before index 0 is set below, so that setting fills the
            // entity list at once.
            modelList.SelectedIndexChanged += (sender, e) => DiscoverEntities();
            AddField("Domain model:", modelList, 10);
            AddField("Entities to expose:", entityList, 70);
            // With no context type found both lists stay empty and NavigateToNextScreen refuses to
            // go on.
            if (models.Count > 0)
            {
                modelList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The chosen domain model.
        /// </summary>
        public DomainModel SelectedModel
        {
            get { return modelList.SelectedIndex < 0 ? null : models[modelList.SelectedIndex]; }
            set { modelList.SelectedIndex = models.FindIndex(m => value != null && m.ModelType.FullName == value.ModelType.FullName); }
        }

        public DiscovereType DiscovereType
        {
            get { return discovereType; }
            set { discovereType = value; }
        }

        /// <summary>
        /// The discoverer of the chosen model.
        /// </summary>
        public IDiscoverer Discoverer
        {
            get { return discoverer; }
        }

        /// <summary>
        /// All entities of the chosen model.
        /// </summary>
        public List<IEntity> Entities
        {
            get { return entities; }
        }

        /// <summary>
        /// The checked entities.
        /// </summary>
        public List<IEntity> SelectedEntities
        {
            get
            {
                List<IEntity> selected = new List<IEntity>();
                // CheckedIndices can index entities because DiscoverEntities adds the list items
                // in the same order; the result holds the same entity objects that Entities holds.
                foreach (int index in entityList.CheckedIndices)
                {
                    selected.Add(entities[index]);
                }
                return selected;
            }
        }

        public override bool NavigateToNextScreen()
        {
            if (SelectedModel == null || SelectedEntities.Count == 0)
            {
                MessageBox.Show("Please choose a domain model and at least one entity.", "Data Services Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            helper.DataServicePickerForm = new DataServicePicker(dal, helper);
            helper.WizardForms[2] = helper.DataServicePickerForm;
            return base.NavigateToNextScreen();
        }

        /// <summary>
        /// Reads the entities of the chosen model; all of them start checked.
        /// </summary>
        private void DiscoverEntities()
        {
            discoverer = new DomainModelDiscoverer(dal.TempPath, SelectedModel.ModelType);
            entities = discoverer.GetEntites();
            // Keeping the whole model's entities on the IDAL lets ConcreteDal.GetDependencies
            // search all of them, checked or not.
            dal.Entities = entities;
            // Clearing first keeps a model change from leaving the previous model's items, whose
            // positions would no longer match entities.
            entityList.Items.Clear();
            foreach (IEntity entity in entities)
            {
                entityList.Items.Add(entity.ClassName, true);
            }
        }
    }
}
