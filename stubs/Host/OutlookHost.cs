// Stand-in for Outlook itself: does Outlook's part to load the add-in (Outlook's registry key, a UI
// thread with a message loop, the add-in module on it, Startup), then runs the commands a user gives
// in Outlook and in the add-in's dialogs, and tells what each leads to. Exceptions that reach it are
// printed, as Outlook reports an add-in's error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Exception = System.Exception;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace OutlookStandIn
{
    public class OutlookHost
    {
        public const string UserAddress = "utilisateur@localhost";
        public const string OutlookKey = @"SOFTWARE\Microsoft\Office\16.0\Outlook";
        public const string Help = "Commands: ribbon | click <caption> | new | to <address>[;<address>] | subject <text> | body <text>\n"
            + "  | attach <path> [<path>...] | mail | send | close | outbox | dialog | type <box> <text>\n"
            + "  | choose <list> <item> | press <button, link or box text> | quit";
        /// <summary>How long a command waits for a dialog that its action opens later (timer, task).</summary>
        const int SettleMilliseconds = 1500;

        Form mainWindow;
        MailItem mail;
        readonly StringBuilder errors = new StringBuilder();

        public OutlookApplication App { get; private set; }
        public ADXAddinModule Module { get; private set; }

        public void Start()
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), "OutlookSecureTemp") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(tempFolder);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OutlookKey + @"\Security"))
                key.SetValue("OutlookSecureTempFolder", tempFolder);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OutlookKey + @"\Preferences"))
                key.SetValue("MaximumAttachmentSize", 20480);

            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                System.Windows.Forms.Application.ThreadException += (sender, e) => Report(e.Exception);
                mainWindow = new Form();
                IntPtr handle = mainWindow.Handle; // the window exists from now on: commands can be invoked on it
                try
                {
                    App = new OutlookApplication(UserAddress);
                    Module = new Talnoren.AddinModule();
                    Module.OnConnection(App);
                    App.RaiseStartup();
                }
                catch (Exception e)
                {
                    Report(e);
                }
                ready.Set();
                System.Windows.Forms.Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
        }

        public string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "ribbon": return OnUi(Ribbon);
                case "click":
                    ADXRibbonButton button = Components<ADXRibbonButton>().FirstOrDefault(b => b.Visible && b.Caption == argument);
                    return button == null ? "No visible button " + argument + " in the ribbon.\n" : Perform(mainWindow, button.PerformClick);
                case "new": return OnUi(() => { mail = (MailItem)App.CreateItem(OlItemType.olMailItem); mail.Display(); return DescribeMail(mail); });
                case "to": return OnUi(() => { foreach (string address in argument.Split(';', ',')) mail.Recipients.Add(address.Trim()); return DescribeMail(mail); });
                case "subject": return OnUi(() => { mail.Subject = argument; return DescribeMail(mail); });
                case "body": return OnUi(() => { mail.HTMLBody = "<html><body><p>" + argument + "</p></body></html>"; return DescribeMail(mail); });
                case "attach": return Attach(argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                case "mail": return OnUi(() => DescribeMail(mail));
                case "send": return Perform(mainWindow, () => mail.Send());
                case "close": return Perform(mainWindow, () => mail.Close(OlInspectorClose.olSave));
                case "outbox": return OnUi(() => string.Join("", App.Outbox.Select(DescribeMail)));
                case "dialog": return WaitForDialog(5000) ? Output() : "No dialog is open.\n";
                case "type": return OnDialog(form => Find(form, c => c.Name == FirstWord(argument)).Text = RestOf(argument));
                case "choose": return OnDialog(form => { var list = (ComboBox)Find(form, c => c.Name == FirstWord(argument)); list.SelectedItem = list.Items.Cast<object>().First(i => i.ToString() == RestOf(argument)); });
                case "press": return OnDialog(form => Press(Find(form, c => c.Text == argument)));
                case "quit":
                    string output = Perform(mainWindow, () => App.Quit());
                    mainWindow.Invoke((MethodInvoker)System.Windows.Forms.Application.ExitThread);
                    return output;
                default: return Help + "\n";
            }
        }

        /// <summary>Errors reported since the last call, then the dialog on top, if any.</summary>
        public string Output()
        {
            string text;
            lock (errors)
            {
                text = errors.ToString();
                errors.Clear();
            }
            Form form = TopDialog();
            if (form == null)
                return text;
            return text + (string)form.Invoke((Func<string>)(() => DescribeDialog(form)));
        }

        public bool WaitForDialog(int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(50))
                if (TopDialog() != null)
                    return true;
            return false;
        }

        #region Outlook

        IEnumerable<T> Components<T>()
        {
            return Module.GetContainer().Components.OfType<T>();
        }

        string Ribbon()
        {
            var text = new StringBuilder();
            foreach (ADXRibbonTab tab in Components<ADXRibbonTab>())
            {
                text.AppendLine("Tab " + tab.Caption);
                foreach (ADXRibbonButton button in tab.Controls.SelectMany(group => group.Controls).OfType<ADXRibbonButton>())
                    text.AppendLine("  " + button.Caption + (button.Visible ? " (visible)" : " (hidden)"));
            }
            return text.ToString();
        }

        /// <summary>
        /// Outlook's attach-file command. When the add-in shows its own file chooser, the files are
        /// chosen in it; when it lets Outlook's command run, Outlook attaches them.
        /// </summary>
        string Attach(string[] paths)
        {
            ADXRibbonCommand command = Components<ADXRibbonCommand>().First(c => c.IdMso == "BrowseToAttach");
            string output = Perform(mainWindow, () =>
            {
                // When the add-in lets the command run, the paths are attached directly with no
                // file dialog, unlike Outlook, which opens its own dialog for the user to choose
                // the files.
                if (!command.Execute())
                    foreach (string path in paths)
                        mail.Attachments.Add(path);
            });
            Form form = TopDialog();
            FieldInfo owner = form == null ? null : form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            if (owner != null)
            {
                var fileDialog = (FileDialog)owner.GetValue(form);
                output = OnDialog(dialog =>
                {
                    Private<ComboBox>(fileDialog, "fileNameComboBox").Text = string.Join(" ", paths.Select(p => "\"" + Path.GetFullPath(p) + "\""));
                    Private<Button>(fileDialog, "openSaveButton").PerformClick();
                });
            }
            return TopDialog() == null ? output + OnUi(() => DescribeMail(mail)) : output;
        }

        static string DescribeMail(MailItem item)
        {
            if (item == null)
                return "No mail: give the command new first.\n";
            var text = new StringBuilder();
            text.AppendLine("To: " + string.Join("; ", item.Recipients.Cast<Recipient>().Select(r => r.Address)));
            text.AppendLine("Subject: " + item.Subject);
            foreach (Attachment attachment in item.Attachments)
                text.AppendLine("Attachment: " + attachment.FileName + " (" + attachment.Size + " bytes)");
            text.AppendLine("Body: " + item.HTMLBody);
            return text.ToString();
        }

        #endregion

        #region Dialogs

        Form TopDialog()
        {
            try
            {
                return System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f != mainWindow && f.Visible);
            }
            catch (InvalidOperationException)
            {
                return null; // the list changed while read: the next look sees it
            }
        }

        string OnDialog(Action<Form> action)
        {
            Form form = WaitForDialog(5000) ? TopDialog() : null;
            return form == null ? "No dialog is open.\n" : Perform(form, () => action(form));
        }

        static Control Find(Control parent, Func<Control, bool> match)
        {
            foreach (Control control in parent.Controls)
            {
                if (!control.Visible)
                    continue;
                if (match(control))
                    return control;
                Control found = Find(control, match);
                if (found != null)
                    return found;
            }
            if (parent is Form)
                throw new ArgumentException("No such control in the dialog.");
            return null;
        }

        static void Press(Control control)
        {
            var checkBox = control as CheckBox;
            var link = control as LinkLabel;
            if (checkBox != null)
                checkBox.Checked = !checkBox.Checked;
            else if (link != null)
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            else
                ((Button)control).PerformClick();
        }

        static T Private<T>(object owner, string field)
        {
            return (T)owner.GetType().BaseType.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static string DescribeDialog(Form form)
        {
            var text = new StringBuilder("--- " + form.Text + " ---\n");
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (message != null)
                text.AppendLine((string)message.GetValue(form));
            if (form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance) == null)
                DescribeControls(form, text);
            return text.ToString();
        }

        static void DescribeControls(Control parent, StringBuilder text)
        {
            foreach (Control control in parent.Controls)
            {
                if (!control.Visible)
                    continue;
                string line = null;
                if (control is TextBox)
                    line = control.Name + ": " + control.Text;
                else if (control is ComboBox)
                    line = control.Name + ": " + control.Text + " (" + string.Join(", ", ((ComboBox)control).Items.Cast<object>()) + ")";
                else if (control is CheckBox)
                    line = (((CheckBox)control).Checked ? "[x] " : "[ ] ") + control.Text;
                else if (control is LinkLabel)
                    line = "{" + control.Text + "}";
                else if (control is ButtonBase)
                    line = "<" + control.Text + ">";
                else if (control is Label)
                    line = control.Text;
                if (!string.IsNullOrEmpty(line))
                    text.AppendLine(line);
                DescribeControls(control, text);
            }
        }

        static string FirstWord(string text)
        {
            return text.Split(' ')[0];
        }

        static string RestOf(string text)
        {
            int space = text.IndexOf(' ');
            return space < 0 ? "" : text.Substring(space + 1);
        }

        #endregion

        string OnUi(Func<string> action)
        {
            try
            {
                return (string)mainWindow.Invoke(action);
            }
            catch (Exception e)
            {
                Report(e);
                return Output();
            }
        }

        /// <summary>
        /// Runs the action on the target's thread and waits until it returns or a dialog comes up;
        /// after it returns, a dialog that it opened out of itself (timer, task) has a moment to show.
        /// </summary>
        string Perform(Control target, Action action)
        {
            Form before = TopDialog();
            var done = new ManualResetEvent(false);
            target.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Report(e);
                }
                done.Set();
            });
            DateTime end = DateTime.MaxValue;
            while (DateTime.Now < end)
            {
                Form top = TopDialog();
                if (top != null && top != before)
                {
                    Thread.Sleep(200); // lets it lay out
                    break;
                }
                if (done.WaitOne(50) && end == DateTime.MaxValue)
                    end = DateTime.Now.AddMilliseconds(SettleMilliseconds);
            }
            return Output();
        }

        void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            lock (errors)
                errors.AppendLine("Add-in error: " + e);
        }
    }
}
