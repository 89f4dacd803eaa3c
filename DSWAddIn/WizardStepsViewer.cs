/*
 * Shows the wizard's five step captions as a column of labels and bolds the one whose step form is
 * on show.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSWAddIn
{
    /// <summary>
    /// The list of the wizard's steps, with the active one in bold.
    /// </summary>
    public class WizardStepsViewer : FormBase
    {
        /// <summary>
        /// The first column must equal the Name each step form sets in its constructor, since
        /// ActiveFormName matches on it; the second is the caption shown.
        /// </summary>
        private static readonly string[,] steps =
        {
            { "CustomerDALPicker", "Projects" },
            { "DiscovererChooser", "Domain model" },
            { "DataServicePickerForm", "Data service" },
            { "OutputGenerator", "Output" },
            { "FinishForm", "Finish" }
        };

        private Label[] labels = new Label[steps.GetLength(0)];
        private string activeFormName;

        public WizardStepsViewer()
        {
            Name = "WizardStepsViewer";
            for (int i = 0; i < labels.Length; i++)
            {
                // Labels are 30 pixels apart, from 10 for the first step to 130 for the fifth.
                labels[i] = new Label { Text = steps[i, 1], Left = 10, Top = 10 + i * 30, AutoSize = true };
                Controls.Add(labels[i]);
            }
        }

        /// <summary>
        /// Name of the step form on show.
        /// </summary>
        public string ActiveFormName
        {
            get { return activeFormName; }
            set
            {
                activeFormName = value;
                for (int i = 0; i < labels.Length; i++)
                {
                    // A name matching no step leaves every label regular.
                    labels[i].Font = new Font(labels[i].Font, steps[i, 0] == value ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }
    }
}
