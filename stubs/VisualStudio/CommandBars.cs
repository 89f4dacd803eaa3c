// Stand-in for the host's command bars (Microsoft.VisualStudio.CommandBars): plain in-memory menus
// whose controls can be executed to raise the click events registered for them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.CommandBars
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public class CommandBarControl
    {
        private readonly List<EnvDTE.CommandBarEvents> clickEvents = new List<EnvDTE.CommandBarEvents>();

        public CommandBarControl()
        {
            Visible = true;
        }

        public string Caption { get; set; }
        public bool Visible { get; set; }
        /// <summary>The command bar that holds this control.</summary>
        public CommandBar Parent { get; internal set; }

        internal List<EnvDTE.CommandBarEvents> ClickEvents { get { return clickEvents; } }

        /// <summary>Clicks the control: raises the Click of each event object registered for it.</summary>
        public void Execute()
        {
            foreach (EnvDTE.CommandBarEvents events in clickEvents.ToArray())
            {
                events.RaiseClick(this);
            }
        }
    }

    public class CommandBarButton : CommandBarControl
    {
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup()
        {
            CommandBar = new CommandBar { Parent = this };
        }

        /// <summary>The bar the popup opens; its Parent is this popup.</summary>
        public CommandBar CommandBar { get; private set; }

        public CommandBarControls Controls { get { return CommandBar.Controls; } }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();
        private readonly CommandBar owner;

        internal CommandBarControls(CommandBar owner)
        {
            this.owner = owner;
        }

        public int Count { get { return items.Count; } }

        /// <summary>Adds a button or popup before the 1-based position Before (at the end when missing).</summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control = (MsoControlType)Type == MsoControlType.msoControlPopup ? (CommandBarControl)new CommandBarPopup() : new CommandBarButton();
            control.Parent = owner;
            int position = Before is int ? Math.Min((int)Before, items.Count + 1) : items.Count + 1;
            items.Insert(position - 1, control);
            return control;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class CommandBar
    {
        public CommandBar()
        {
            Controls = new CommandBarControls(this);
            Visible = true;
        }

        public string Name { get; set; }
        public bool Visible { get; set; }
        /// <summary>The popup that opens this bar, or null for a top-level bar.</summary>
        public object Parent { get; internal set; }
        public CommandBarControls Controls { get; private set; }
    }

    /// <summary>The host's bars by name: "MenuBar" and the Solution Explorer "Item" menu.</summary>
    public class CommandBars : IEnumerable
    {
        private readonly Dictionary<string, CommandBar> items = new Dictionary<string, CommandBar>();

        public CommandBars()
        {
            items["MenuBar"] = new CommandBar { Name = "MenuBar" };
            items["Item"] = new CommandBar { Name = "Item" };
        }

        public CommandBar this[object index]
        {
            get { return items[index.ToString()]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }
    }
}
