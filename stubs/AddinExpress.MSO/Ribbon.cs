// Stand-in for Add-in Express's ribbon controls (AddinExpress.MSO). In Office they describe the
// add-in's ribbon tab; here they are plain components holding the state the add-in sets (captions,
// visibility, pressed state, drop-down items and selection), which a host window draws from
// (Changed tells it to redraw) and whose events the host or a test raises with PerformClick /
// PerformAction. Each control adds itself to the container passed to its constructor, so that
// ADXAddinModule.FindRibbonControl finds it by Id.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>The ribbon control passed to the event handlers (the control itself here).</summary>
    public interface IRibbonControl
    {
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public delegate void ADXRibbonOnActionSelected_EventHandler(object sender, IRibbonControl control, string selectedId, int selectedIndex);

    /// <summary>The Office ribbons a control appears on.</summary>
    [Flags]
    public enum ADXRibbons
    {
        msrExcelWorkbook = 1,
        msrWordDocument = 2,
        msrProjectProject = 4,
        adxRibbonProject = msrProjectProject,
    }

    public enum ADXRibbonXControlSize
    {
        Regular = 0,
        Large = 1,
        RibbonXControlSizeLarge = Large,
    }

    /// <summary>What every ribbon control has: an Id, a caption, its ribbons, visibility and state.</summary>
    public abstract class ADXRibbonComponent : Component, IRibbonControl
    {
        private string caption;
        private bool visible = true;
        private bool enabled = true;

        protected ADXRibbonComponent()
        {
        }

        protected ADXRibbonComponent(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>Raised when the add-in changes what the ribbon shows, so that a host can redraw it.</summary>
        public event EventHandler Changed;

        public string Id { get; set; }

        public ADXRibbons Ribbons { get; set; }

        public string Caption
        {
            get => caption;
            set { caption = value; OnChanged(); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; OnChanged(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; OnChanged(); }
        }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public Color ImageTransparentColor { get; set; }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        public List<ADXRibbonComponent> Controls { get; } = new List<ADXRibbonComponent>();
    }

    public class ADXRibbonGroup : ADXRibbonComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }

        public List<ADXRibbonComponent> Controls { get; } = new List<ADXRibbonComponent>();

        public bool CenterVertically { get; set; }
    }

    public class ADXRibbonButton : ADXRibbonComponent
    {
        private Image glyph;
        private bool pressed;

        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public Image Glyph
        {
            get => glyph;
            set { glyph = value; OnChanged(); }
        }

        /// <summary>The index of the button's image in ImageList, used when Glyph is not set.</summary>
        public int Image { get; set; } = -1;

        public ImageList ImageList { get; set; }

        public string Description { get; set; }

        public ADXRibbonXControlSize Size { get; set; }

        public bool ToggleButton { get; set; }

        public bool Pressed
        {
            get => pressed;
            set { pressed = value; OnChanged(); }
        }

        /// <summary>A click on the button: a toggle button takes the new pressed state first.</summary>
        public void PerformClick(bool pressed = false)
        {
            if (ToggleButton) Pressed = pressed;
            ADXAddinModule.RaiseInCurrent(() => OnClick?.Invoke(this, this, pressed));
        }
    }

    public class ADXRibbonCheckBox : ADXRibbonComponent
    {
        private bool pressed;

        public ADXRibbonCheckBox(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        public bool Pressed
        {
            get => pressed;
            set { pressed = value; OnChanged(); }
        }

        /// <summary>A click on the check box: it takes the new checked state, then OnClick is raised.</summary>
        public void PerformClick(bool pressed)
        {
            Pressed = pressed;
            ADXAddinModule.RaiseInCurrent(() => OnClick?.Invoke(this, this, pressed));
        }
    }

    public class ADXRibbonLabel : ADXRibbonComponent
    {
        public ADXRibbonLabel(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonSeparator : ADXRibbonComponent
    {
        public ADXRibbonSeparator(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonItem : ADXRibbonComponent
    {
        public ADXRibbonItem()
        {
        }

        public ADXRibbonItem(IContainer container) : base(container)
        {
        }
    }

    /// <summary>A drop-down's items; adding or removing one tells the drop-down's host to redraw.</summary>
    public class ADXRibbonItems : Collection<ADXRibbonItem>
    {
        private readonly ADXRibbonDropDown owner;

        internal ADXRibbonItems(ADXRibbonDropDown owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ADXRibbonItem item)
        {
            base.InsertItem(index, item);
            owner.ItemsChanged();
        }

        protected override void SetItem(int index, ADXRibbonItem item)
        {
            base.SetItem(index, item);
            owner.ItemsChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.ItemsChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.ItemsChanged();
        }
    }

    /// <summary>
    /// The selection is kept as the selected item's Id, so SelectedItemId and SelectedItemIndex stay
    /// in step whatever the order of setting the Id and filling the items: the index is -1 while the
    /// Id is not among the items.
    /// </summary>
    public class ADXRibbonDropDown : ADXRibbonComponent
    {
        private string selectedItemId;

        public ADXRibbonDropDown(IContainer container) : base(container)
        {
            Items = new ADXRibbonItems(this);
        }

        public event ADXRibbonOnActionSelected_EventHandler OnAction;

        public ADXRibbonItems Items { get; }

        public string SizeString { get; set; }

        public string SelectedItemId
        {
            get => selectedItemId;
            set { selectedItemId = value; OnChanged(); }
        }

        public int SelectedItemIndex
        {
            get
            {
                for (var index = 0; index < Items.Count; index++)
                {
                    if (Items[index].Id == selectedItemId) return index;
                }
                return -1;
            }
            set => SelectedItemId = value >= 0 && value < Items.Count ? Items[value].Id : null;
        }

        /// <summary>The user picks the item with this Id: it becomes the selection, then OnAction is raised.</summary>
        public void PerformAction(string selectedId)
        {
            SelectedItemId = selectedId;
            var selectedIndex = SelectedItemIndex;
            ADXAddinModule.RaiseInCurrent(() => OnAction?.Invoke(this, this, selectedId, selectedIndex));
        }

        internal void ItemsChanged()
        {
            OnChanged();
        }
    }
}
