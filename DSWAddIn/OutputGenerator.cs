/*
 * Fourth wizard step: proposes a service name and namespace and lets the user set, per checked
 * entity, the feed name and which properties serve as feed item title and description. Edits go
 * straight into the entity objects taken from DiscovererChooser.SelectedEntities, the same objects
 * FinishForm later hands to the provider. The entity on show is kept in a field, and the handlers
 * write only to that entity.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity;
using Telerik.OpenAccess.DSW.OpenAccessEntity.Discoverer;

namespace DSWAddIn
{
    /// <summary>
    /// Fourth step: the service's name and namespace, and per entity its feed name, title and
    /// description property.
    /// </summary>
    public class OutputGenerator : FormBase
    {
        /// <summary>
        /// First choice in both property lists; picking it clears the flag on every property.
        /// </summary>
        private const string NoProperty = "(none)";

        private TextBox serviceName = new TextBox();
        private TextBox serviceNamespace = new TextBox();
        private ListBox entityList = new ListBox { Height = 120 };
        private TextBox feedName = new TextBox();
        private ComboBox titleProperty = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox descriptionProperty = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private List<IEntity> entities;
        private IEntity entity;

        public OutputGenerator(WizardStepsHelper helper)
        {
            Name = "OutputGenerator";
            Text = "Output";

            VsProject outputProject = (VsProject)helper.CustomerDALPickerFrom.SelectedOutputProject.VsObject;
            // Defaults are the web project's default namespace and the model type name plus
            // "Service", so a context type named ShopContext gives ShopContextService.
            serviceNamespace.Text = outputProject.DefaultNamespace;
            serviceName.Text = helper.DiscovererChooserForm.SelectedModel.ModelType.Name + "Service";
            entities = helper.DiscovererChooserForm.SelectedEntities;
            foreach (IEntity item in entities)
            {
                entityList.Items.Add(item.ClassName);
            }

            AddField("Service name:", serviceName, 10);
            AddField("Service namespace:", serviceNamespace, 60);
            AddField("Entity:", entityList, 110);
            AddField("Feed name:", feedName, 260);
            AddField("Feed item title:", titleProperty, 310);
            AddField("Feed item description:", descriptionProperty, 360);

            // List positions match entities because the items were added in the same order.
            entityList.SelectedIndexChanged += (sender, e) => ShowEntity(entities[entityList.SelectedIndex]);
            feedName.TextChanged += (sender, e) => { if (entity != null) entity.EntityName = feedName.Text; };
            titleProperty.SelectedIndexChanged += (sender, e) => MarkProperty(titleProperty, true);
            descriptionProperty.SelectedIndexChanged += (sender, e) => MarkProperty(descriptionProperty, false);
            // Setting the first index fires the handler above and shows that entity's values.
            if (entities.Count > 0)
            {
                entityList.SelectedIndex = 0;
            }
        }

        public string ServiceName
        {
            get { return serviceName.Text; }
            set { serviceName.Text = value; }
        }

        public string ServiceNamespace
        {
            get { return serviceNamespace.Text; }
            set { serviceNamespace.Text = value; }
        }

        public override bool NavigateToNextScreen()
        {
            // Only blank or whitespace-only text is refused; accepted values go on untrimmed, so "
            // Shop " stays as typed.
            if (ServiceName.Trim().Length == 0 || ServiceNamespace.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the service name and namespace.", "Data Services Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return base.NavigateToNextScreen();
        }

        private void ShowEntity(IEntity selected)
        {
            // entity is cleared while the controls are refilled, because setting feedName.Text and
            // the combo selections fires the handlers above; otherwise switching from entity A to
            // B would write B's feed name and property choices into A.
            entity = null;
            feedName.Text = selected.EntityName;
            titleProperty.Items.Clear();
            descriptionProperty.Items.Clear();
            titleProperty.Items.Add(NoProperty);
            descriptionProperty.Items.Add(NoProperty);
            foreach (Property property in selected.Properties)
            {
                titleProperty.Items.Add(property.Name);
                descriptionProperty.Items.Add(property.Name);
            }
            // The first property flagged as title, or as description below, is shown; with none
            // flagged, (none) is selected.
            titleProperty.SelectedItem = selected.Properties.Exists(p => p.IsTitle) ? selected.Properties.Find(p => p.IsTitle).Name : NoProperty;
            descriptionProperty.SelectedItem = selected.Properties.Exists(p => p.IsDescription) ? selected.Properties.Find(p => p.IsDescription).Name : NoProperty;
            entity = selected;
        }

        /// <summary>
        /// Marks the chosen property as the entity's title or description, and no other.
        /// </summary>
        private void MarkProperty(ComboBox properties, bool title)
        {
            if (entity == null)
            {
                return;
            }
            foreach (Property property in entity.Properties)
            {
                // Every property is compared with the selection, so the flag moves off the
                // previous choice; with (none) selected no property matches and all flags clear.
                // Title and description are set apart, so one property may hold both.
                bool chosen = property.Name.Equals(properties.SelectedItem);
                if (title)
                {
                    property.IsTitle = chosen;
                }
                else
                {
                    property.IsDescription = chosen;
                }
            }
        }
    }
}
