// Stand-in for Add-in Express (AddinExpress.MSO): only the members the add-in calls, with the real
// API's names and shapes. OnConnection, PerformClick and Execute are this stand-in's own entry
// points, called by the stand-in Outlook host in the place of Office.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Interop.Outlook;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXRibbons { msrOutlookMailCompose = 1, msrOutlookExplorer = 2 }
    public enum ADXRibbonXControlSize { Regular, Large }
    public enum ADXOfficeHostApp { ohaOutlook }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public class ADXCancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ADXOlItemSendEventArgs : ADXCancelEventArgs
    {
        public ADXOlItemSendEventArgs(object item) { Item = item; }
        public object Item { get; private set; }
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonCommand_EventHandler(object sender, IRibbonControl control, bool pressed, ADXCancelEventArgs e);
    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXOlExplorerInlineResponse_EventHandler(object sender, object itemObject);

    public class ADXAddinModule : Component
    {
        public ADXAddinModule() { CurrentInstance = this; }

        public static ADXAddinModule CurrentInstance { get; private set; }
        public string AddinName { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public object HostApplication { get; private set; }

        public virtual IContainer GetContainer() { return null; }
        public virtual void UninstallControls() { }

        // COM registration is the host's business: nothing to do here.
        public static void ADXRegister(Type t) { }
        public static void ADXUnregister(Type t) { }

        /// <summary>Called by the host when it loads the add-in: joins the event components to it.</summary>
        public void OnConnection(Application application)
        {
            HostApplication = application;
            foreach (object component in GetContainer().Components)
            {
                var events = component as ADXOutlookAppEvents;
                if (events != null)
                    events.ConnectTo(application);
            }
        }
    }

    public class ADXRibbonCustomControl : Component, IRibbonControl
    {
        public ADXRibbonCustomControl(IContainer container)
        {
            container.Add(this);
            Visible = true;
            Controls = new List<ADXRibbonCustomControl>();
        }

        public string Id { get; set; }
        public string Caption { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public bool Visible { get; set; }
        public Color ImageTransparentColor { get; set; }
        public List<ADXRibbonCustomControl> Controls { get; private set; }
    }

    public class ADXRibbonTab : ADXRibbonCustomControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonCustomControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonSeparator : ADXRibbonCustomControl
    {
        public ADXRibbonSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonCustomControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public Image Glyph { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public event ADXRibbonOnAction_EventHandler OnClick;

        public void PerformClick()
        {
            if (OnClick != null)
                OnClick(this, this, false);
        }
    }

    /// <summary>Repurposes one of Office's own commands (IdMso).</summary>
    public class ADXRibbonCommand : ADXRibbonCustomControl
    {
        public ADXRibbonCommand(IContainer container) : base(container) { }

        public string IdMso { get; set; }
        public event ADXRibbonCommand_EventHandler OnAction;

        /// <summary>Returns true when the add-in cancelled Office's own action.</summary>
        public bool Execute()
        {
            var e = new ADXCancelEventArgs();
            if (OnAction != null)
                OnAction(this, this, false, e);
            return e.Cancel;
        }
    }

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container) { container.Add(this); }

        public event EventHandler Startup;
        public event EventHandler Quit;
        public event ADXOlItemSend_EventHandler ItemSend;
        public event ADXOlInspector_EventHandler InspectorActivate;
        public event ADXOlInspector_EventHandler InspectorClose;
        /// <summary>
        /// This stub never raises ExplorerInlineResponse, since ConnectTo wires no handler to it;
        /// Add-in Express raises it when a reply opens inline in the explorer.
        /// </summary>
        public event ADXOlExplorerInlineResponse_EventHandler ExplorerInlineResponse;

        internal void ConnectTo(Application app)
        {
            app.StartupRaised += () => Startup?.Invoke(this, EventArgs.Empty);
            app.QuitRaised += () => Quit?.Invoke(this, EventArgs.Empty);
            app.ItemSendRaised += e => ItemSend?.Invoke(this, e);
            // Both inspector events pass an empty folder name here, where Add-in Express passes
            // the name of the folder the inspected item belongs to.
            app.InspectorActivated += i => InspectorActivate?.Invoke(this, i, "");
            app.InspectorClosed += i => InspectorClose?.Invoke(this, i, "");
        }
    }

    public class ADXOutlookItemEvents
    {
        /// <summary>
        /// The module argument is ignored and the class has no members, unlike Add-in Express,
        /// whose ADXOutlookItemEvents connects to an Outlook item and raises its events.
        /// </summary>
        public ADXOutlookItemEvents(ADXAddinModule module) { }
    }
}

namespace Microsoft.Office.Core
{
    // Stand-in for the Office core library: the add-in imports the namespace and uses none of it.
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}
