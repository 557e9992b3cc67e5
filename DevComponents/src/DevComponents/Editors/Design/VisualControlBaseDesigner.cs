/*
 * Sets design-time defaults when a control is first dropped onto a form, and limits how it can be
 * resized. The base designer sets a VisualControlBase to its preferred height. The numeric
 * designer first applies its own defaults, such as showing the up/down buttons and setting F2 as
 * the free-text shortcut. It then calls up the chain so the height adjustment still runs.
 */
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace DevComponents.Editors.Design
{
    public class VisualControlBaseDesigner:ControlDesigner
    {
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            VisualControlBase vcb = Control as VisualControlBase;
            if(vcb!=null)
            {
                vcb.Height = vcb.PreferredHeight;
            }
            base.InitializeNewComponent(defaultValues);
        }
    }

    public class NumericInputBaseDesigner : VisualControlBaseDesigner
    {
        public NumericInputBaseDesigner()
        {
            this.AutoResizeHandles = true;
        }
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            NumericInputBase nib= Control as NumericInputBase;
            if(nib!=null)
            {
                nib.ShowUpDown = true;
                nib.AutoOverwrite = false;
                nib.ButtonFreeText.Shortcut = ElraTia.eShortcut.F2;
            }
            base.InitializeNewComponent(defaultValues);
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules selectionRules = base.SelectionRules;
                // When AutoSize is off, the top and bottom handles are removed so the height
                // cannot be dragged. The other rules from the base designer are kept.
                if(!this.Control.AutoSize)
                    selectionRules &= ~SelectionRules.TopSizeable & ~SelectionRules.BottomSizeable;
                return selectionRules;
            }
        }
    }
}
