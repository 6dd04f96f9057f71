// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): only the members the
// add-in and the stand-in host call, with the real API's names, doing the work in memory. A mail
// keeps copies of its attachments; Send raises ItemSend and, unless cancelled, puts the mail in
// Outbox, which the host prints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AddinExpress.MSO;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlInspectorClose { olSave = 0, olDiscard = 1 }
    public enum OlItemType { olMailItem = 0 }

    public interface _Application
    {
        string Version { get; }
        Inspector ActiveInspector();
    }

    public class Application : _Application
    {
        readonly List<Inspector> inspectors = new List<Inspector>();

        public Application(string currentUserAddress)
        {
            Session = new NameSpace(new Recipient(currentUserAddress));
            Outbox = new List<MailItem>();
        }

        /// <summary>
        /// A fixed version string, unlike Outlook, which reports the version actually installed.
        /// </summary>
        public string Version { get { return "16.0.0.0"; } }
        public NameSpace Session { get; private set; }
        public List<MailItem> Outbox { get; private set; }

        internal event System.Action StartupRaised, QuitRaised;
        internal event System.Action<ADXOlItemSendEventArgs> ItemSendRaised;
        internal event System.Action<Inspector> InspectorActivated, InspectorClosed;

        /// <summary>
        /// The requested type is ignored and a new mail is returned every time, where Outlook
        /// creates an item of the type asked for.
        /// </summary>
        public object CreateItem(OlItemType ItemType) { return new MailItem(this); }

        public Inspector ActiveInspector()
        {
            return inspectors.Count == 0 ? null : inspectors[inspectors.Count - 1];
        }

        public void RaiseStartup() { StartupRaised?.Invoke(); }

        public void Quit() { QuitRaised?.Invoke(); }

        internal void Activate(Inspector inspector)
        {
            inspectors.Remove(inspector);
            inspectors.Add(inspector);
            InspectorActivated?.Invoke(inspector);
        }

        internal void Close(Inspector inspector)
        {
            inspectors.Remove(inspector);
            InspectorClosed?.Invoke(inspector);
        }

        internal bool RaiseItemSend(MailItem item)
        {
            var e = new ADXOlItemSendEventArgs(item);
            ItemSendRaised?.Invoke(e);
            return e.Cancel;
        }
    }

    public class NameSpace
    {
        internal NameSpace(Recipient currentUser) { CurrentUser = currentUser; }
        public Recipient CurrentUser { get; private set; }
    }

    public class Inspector
    {
        readonly Application app;
        internal Inspector(Application application, MailItem item) { app = application; CurrentItem = item; }

        public object CurrentItem { get; private set; }

        /// <summary>
        /// SaveMode is ignored: the inspector is only dropped from the open list and
        /// InspectorClosed raised, while Outlook saves or discards the item's changes as asked.
        /// </summary>
        public void Close(OlInspectorClose SaveMode) { app.Close(this); }
    }

    public class MailItem
    {
        readonly Application app;
        Inspector inspector;

        internal MailItem(Application application)
        {
            app = application;
            Attachments = new Attachments();
            Recipients = new Recipients();
            Subject = "";
            HTMLBody = "<html><body></body></html>";
        }

        public Attachments Attachments { get; private set; }
        public Recipients Recipients { get; private set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public bool Sent { get; private set; }
        public NameSpace Session { get { return app.Session; } }

        public void Display()
        {
            if (inspector == null)
                inspector = new Inspector(app, this);
            app.Activate(inspector);
        }

        public void Close(OlInspectorClose SaveMode)
        {
            if (inspector != null)
                inspector.Close(SaveMode);
            inspector = null;
        }

        public void Send()
        {
            if (app.RaiseItemSend(this))
                return;
            Sent = true;
            app.Outbox.Add(this);
            Close(OlInspectorClose.olDiscard);
        }
    }

    public class Attachments : IEnumerable
    {
        readonly List<Attachment> items = new List<Attachment>();

        /// <summary>Copies the file into the mail, as Outlook does.</summary>
        public Attachment Add(object Source)
        {
            // Source is cast to a path string and the file is read at once, so only a file path
            // works here; Outlook's Add also accepts an Outlook item, plus optional type, position
            // and display name.
            var attachment = new Attachment(this, (string)Source);
            items.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator() { return new List<Attachment>(items).GetEnumerator(); }

        internal void Remove(Attachment attachment) { items.Remove(attachment); }
    }

    public class Attachment
    {
        readonly Attachments parent;
        readonly byte[] content;

        internal Attachment(Attachments attachments, string path)
        {
            parent = attachments;
            content = File.ReadAllBytes(path);
            FileName = Path.GetFileName(path);
            PropertyAccessor = new PropertyAccessor();
        }

        public string FileName { get; private set; }
        public int Size { get { return content.Length; } }
        public PropertyAccessor PropertyAccessor { get; private set; }

        public void SaveAsFile(string Path) { File.WriteAllBytes(Path, content); }

        public void Delete() { parent.Remove(this); }
    }

    public class PropertyAccessor
    {
        /// <summary>
        /// An attachment added from a file has none of the properties asked for: throws, as Outlook
        /// does for a property the item does not have.
        /// </summary>
        public object GetProperty(string SchemaName)
        {
            throw new System.Exception("The property \"" + SchemaName + "\" is unknown or cannot be found.");
        }
    }

    public class Recipients : IEnumerable
    {
        readonly List<Recipient> items = new List<Recipient>();

        public Recipient Add(string Name)
        {
            var recipient = new Recipient(Name);
            items.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Recipient
    {
        internal Recipient(string address) { Address = address; }
        public string Address { get; private set; }
    }
}
