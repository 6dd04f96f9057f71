/*
 * Adds a TalnoRen tab to Outlook's explorer and mail-compose ribbons, with buttons to connect or
 * disconnect, open settings, send a file-drop invitation and show information. It keeps sign-in
 * state and size limits in the IDbCtrl at GlobalVariable.DbCtrl. TalnoRenDbCtrl is an
 * implementation that stores these under the current user's registry key and first reads Outlook's
 * own secure temp folder and attachment cap. On construction the ribbon is built, the IDbCtrl is
 * loaded and clamped, and the buttons are set to the connected or disconnected look. Button
 * handlers open user controls through Util.DecorateAndShow and then refresh that look. Outlook
 * startup writes version lines to the log, and quit empties the local temp folder.
 */
namespace Talnoren
{
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Win32;
    using AddinExpress.MSO;
    using Office = Microsoft.Office.Core;

    using Microsoft.Office.Interop.Outlook;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using System.Data;
    using System.Threading.Tasks;

    [GuidAttribute("C52C8774-A745-4E0D-911D-1F59D1649DBD"), ProgIdAttribute("Talnoren.AddinModule")]
    public partial class AddinModule : AddinExpress.MSO.ADXAddinModule
    {
        /// <summary>
        /// Ribbon controls built in InitializeComponent; UpdateConnexionState changes their glyph,
        /// captions and visibility after construction.
        /// </summary>
        private ADXRibbonTab TalnoRenRibbonTab;
        private ADXRibbonButton InformationButton;
        private ADXRibbonGroup adxRibbonGroup1;
        private ADXRibbonButton ConnexionButton;
        private ADXRibbonButton ConfigurationButton;
        private System.ComponentModel.IContainer components = null;
        private ADXRibbonButton InvitationButton;

        /// <summary>
        /// query @connection state.
        /// </summary>
        private bool   isConnected;

        ADXOutlookAppEvents outlookEvents;
        ADXOutlookItemEvents itemEvents;
        ADXRibbonCommand adxRibbonCommandAttachFile;
        /// <summary>
        /// WinForms timer created in InitializeOtherComponent; it is not started there, and once
        /// enabled it calls OnTick every 500 ms.
        /// </summary>
        Timer inspectorCloseTimer;
        public StringGenerator HtmlGen;

        ADXRibbonSeparator adxRibbonSeparator1;
        ADXRibbonSeparator adxRibbonSeparator2;
        ADXRibbonSeparator adxRibbonSeparator3;

        Util.MailItemInformation savedMailItemToSend;

        public AddinModule()
        {
            // Stays false unless every init step finishes, so the finally block can tell a failed
            // construction from a good one.
            bool successfulInit = false;
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                // The order matters: the ribbon buttons must exist before UpdateConnexionState
                // touches them, and InitializeOtherComponent must load the stored token first so
                // the initial look matches the saved sign-in.
                this.InitializeComponent();
                this.InitializeOtherComponent();
                isConnected = false;
                this.UpdateConnexionState();
                successfulInit = true;
            }
            finally
            {
                // On any exception the base module is disposed here and the exception still
                // propagates to the caller.
                if(false == successfulInit)
                    base.Dispose(true);
            }
        }

        #region Add-in Express automatic code

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily when it is asked for before InitializeComponent has
            // assigned one.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        #region Add-in Express automatic code bulding methods

        /// <summary>
        /// Every control is created with this.components as its container so disposing the module
        /// disposes them too; the group adds its controls in this order: connect, separator,
        /// settings, separator, invitation, separator, information.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));
            this.TalnoRenRibbonTab = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.ConnexionButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator1 = new ADXRibbonSeparator(this.components);
            this.ConfigurationButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator2 = new ADXRibbonSeparator(this.components);
            this.InvitationButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonSeparator3 = new ADXRibbonSeparator(this.components);
            this.InformationButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.outlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxRibbonCommandAttachFile = new AddinExpress.MSO.ADXRibbonCommand(this.components);
            // 
            // TalnoRenRibbonTab
            // 
            this.TalnoRenRibbonTab.Caption = "TalnoRen";
            this.TalnoRenRibbonTab.Controls.Add(this.adxRibbonGroup1);
            this.TalnoRenRibbonTab.Id = "adxRibbonTab_897e29c8d0014a4996ea8f6e6f8db807";
            this.TalnoRenRibbonTab.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Controls.Add(this.ConnexionButton);
            this.adxRibbonGroup1.Controls.Add(adxRibbonSeparator1);
            this.adxRibbonGroup1.Controls.Add(this.ConfigurationButton);
            this.adxRibbonGroup1.Controls.Add(adxRibbonSeparator2);
            this.adxRibbonGroup1.Controls.Add(this.InvitationButton);
            this.adxRibbonGroup1.Controls.Add(adxRibbonSeparator3);
            this.adxRibbonGroup1.Controls.Add(this.InformationButton);
            this.adxRibbonGroup1.Id = "adxRibbonGroup_424ffeccd6094b2ba14173cee2611cb4";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // ConnexionButton
            // 
            this.ConnexionButton.Caption = "Connexion à TalnoRen";
            this.ConnexionButton.Id = "adxRibbonButton_bed7b8c72d494dcfbb19bab4455c6dc9";
            this.ConnexionButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ConnexionButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.ConnexionButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ConnexionButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ConnexionButton_OnClick);
            // 
            // ConfigurationButton
            // 

            this.adxRibbonSeparator1.Id = "adxRibbonSeparator_c8bb7eb82dc849a19d82b513b6838efb";
            this.adxRibbonSeparator1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;

            this.ConfigurationButton.Caption = "Paramétrage";
            this.ConfigurationButton.Glyph = (System.Drawing.Image)(resources.GetObject("ConfigurationButton.Glyph"));
            this.ConfigurationButton.Id = "adxRibbonButton_1a3d6737adbe455aa95293fcd71d0782";
            this.ConfigurationButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ConfigurationButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.ConfigurationButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.ConfigurationButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.ConfigurationButton_OnClick);


            //InvitationButton
            this.adxRibbonSeparator2.Id = "adxRibbonSeparator_7e8beb279ed8489b9806aee6827c7f77";
            this.adxRibbonSeparator2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;

            this.InvitationButton.Caption = "Invitation à déposer des fichiers";
            this.InvitationButton.Glyph = (System.Drawing.Image)(resources.GetObject("InvitationButton.Glyph"));
            this.InvitationButton.Id = "adxRibbonButton_a11c4fb82aa24cee92cb4d63b5fedf35";
            this.InvitationButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.InvitationButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.InvitationButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.InvitationButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.InvitationButton_OnClick);



            // InformationButton
            this.adxRibbonSeparator3.Id = "adxRibbonSeparator_42e2bdeb11444917bbbdfd2116150177";
            this.adxRibbonSeparator3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;

            this.InformationButton.Caption = "Informations";
            this.InformationButton.Glyph = (System.Drawing.Image)(resources.GetObject("InformationButton.Glyph"));
            this.InformationButton.Id = "adxRibbonButton_b26b8be47b3b4ca9aaf81c14d4cc3e44";
            this.InformationButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.InformationButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose | AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.InformationButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.InformationButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.InformationButton_OnClick);
            // 
            // outlookEvents
            // 
            this.outlookEvents.ItemSend += new AddinExpress.MSO.ADXOlItemSend_EventHandler(this.outlookEvents_ItemSend);
            this.outlookEvents.Startup += new System.EventHandler(this.outlookEvents_Startup);
            this.outlookEvents.Quit += new System.EventHandler(this.outlookEvents_Quit);
            this.outlookEvents.InspectorActivate += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.outlookEvents_InspectorActivate);
            this.outlookEvents.InspectorClose += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.outlookEvents_InspectorClose);
            this.outlookEvents.ExplorerInlineResponse += new AddinExpress.MSO.ADXOlExplorerInlineResponse_EventHandler(this.outlookEvents_ExplorerInlineResponse);
            // 
            // adxRibbonCommandAttachFile
            this.adxRibbonCommandAttachFile.Id = "adxRibbonCommand_1563a57eb1ac438592ab3e0e4854706a";
            this.adxRibbonCommandAttachFile.IdMso = "BrowseToAttach";
            this.adxRibbonCommandAttachFile.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailCompose;
            this.adxRibbonCommandAttachFile.OnAction += new AddinExpress.MSO.ADXRibbonCommand_EventHandler(this.adxRibbonCommandAttachFile_OnAction);

            // AddinModule
            // 
            this.AddinName = "Talnoren";
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;

        }

        #endregion Add-in Express automatic code building methods

        #endregion
        #region AddinModule initialization
        /// <summary>
        /// Common object initialization
        /// </summary>
        /// 

        void InitializeOtherComponent()
        {
            Util.InitGlobalVariables();
            itemEvents = new ItemEventsClass(this);
            
            inspectorCloseTimer = new Timer();
            inspectorCloseTimer.Interval = 500;
            inspectorCloseTimer.Tick += new EventHandler(this.OnTick);

            // openssl.exe is expected beside the add-in assembly; the path is built from
            // Util.GetAssemblyDirectory().
            FileCrypt.OpensslFilePath = Path.Combine(Util.GetAssemblyDirectory(), "openssl.exe");

            IDbCtrl dbCtrl = GlobalVariable.DbCtrl;
            // Sets a 10485760-byte default (10 × 1024 × 1024) before Load, because Load can
            // replace it with Outlook's own MaximumAttachmentSize.
            dbCtrl.SetLinkFileSizeThreshold(10485760);
            try
            {
                // Load can throw, for example when no Outlook registry key from 16.0 down to 10.0
                // is found or a stored number fails to parse. The message is shown and start-up
                // continues with whatever values were set before the throw.
                dbCtrl.Load();
            }
            catch (System.Exception ex)
            {
                Util.ShowError(ex.Message);
            }

            // Keeps the attachment threshold between 1 and the link threshold: a 0 or a larger
            // value is replaced. For example, attachment 20971520 with link 10485760 becomes
            // 10485760. SetAttachmentSizeThreshold also saves the value to the registry.
            if (dbCtrl.GetAttachmentSizeThreshold() == 0 || dbCtrl.GetAttachmentSizeThreshold() > dbCtrl.GetLinkFileSizeThreshold())
                    dbCtrl.SetAttachmentSizeThreshold(dbCtrl.GetLinkFileSizeThreshold());

            HtmlGen = new StringGenerator();
            HtmlGen.maxLinkToPrint = 0;
        }

        /// <summary>
        /// update connection state...
        /// </summary>
        void UpdateConnexionState()
        {
            // Builds a new resource manager on each call to fetch the green or red connection
            // glyph from the module's resources.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));
            if (GlobalVariable.DbCtrl.IsSigned())
            {
                this.ConnexionButton.Glyph = (Image)(resources.GetObject("GreenConnexionButton.Glyph"));
                ConnexionButton.Caption = StaticText.ConnectedToTalnoRen;
                ConnexionButton.ScreenTip = ConnexionButton.Caption;
                ConnexionButton.SuperTip = StaticText.ClickToDisconnectFromTalnoren;
                // When signed in, the settings, invitation and information buttons are shown; when
                // signed out they are hidden, leaving only the connect button.
                ConfigurationButton.Visible = true;
                InvitationButton.Visible = true;
                InformationButton.Visible = true;
            }
            else
            {
                this.ConnexionButton.Glyph = (Image)(resources.GetObject("RedConnexionButton.Glyph"));
                ConnexionButton.Caption = StaticText.ConnectToTalnoRen;
                ConnexionButton.ScreenTip = ConnexionButton.Caption;
                ConnexionButton.SuperTip = StaticText.ClickToConnectToTalnoren;
                ConfigurationButton.Visible = false;
                InvitationButton.Visible = false;
                InformationButton.Visible = false;
            }

        }
        #endregion

        #region Getting the Outlook application object
        /// <summary>
        /// Return a Outlook._Application object referencing the host application..
        /// </summary>
        /// <returns>Microsoft.Office.Interop.Outlook._Application</returns>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp()
        {
            // The as-cast returns null if the host application is not an Outlook _Application.
            return this.HostApplication as Microsoft.Office.Interop.Outlook._Application;
        }


        #endregion

        #region AddinModule Registration
        // The AddinRegister and AddinUnregister methods are activated when a COM reflection client 
        // registers and unregisters the .NET type that provides the add-in functionality.

        [ComRegisterFunction()]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        [ComUnregisterFunction()]
        public static void AddinUnregister(Type t)
        {
            ADXAddinModule.ADXUnregister(t);
        }


        #endregion

        #region Helper Functions
        /// <summary>
        /// Return the current instance of the AddinModule object.
        /// </summary>
        /// <returns>AddinModule</returns>
        public static AddinModule CurrentInstance()
        {
            // Returns null when the current Add-in Express module is not an AddinModule.
            return AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
        }

        #endregion
        #region CLB Version Information

        private void ReleaseResources()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            
            if (disposing)
            {
                // The try/finally makes base.Dispose(true) run even if ReleaseResources throws.
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion

        #region Add-in Express menu items
        // In this section you can find the Ribbon object and methods used to create and handle Ribbon interface

        private void InformationButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::InformationButton_OnClick"))
            {
                // The information panel is built on a task started by Task.Factory.StartNew, so
                // the click handler returns without waiting for it.
                System.Threading.Tasks.Task.Factory.StartNew(() => PrintInformationAsync());
            }

        }

        private void PrintInformationAsync()
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::PrintInformationAsync"))
            {
                InformationUserControl infos = new InformationUserControl();
                NativeInformation inf = new NativeInformation();
                infos.SetInformationBackend(inf);
                infos.setDbCtrl(GlobalVariable.DbCtrl);
                infos.UpdateTexts();
                Util.DecorateAndShow(infos);
            }
        }

        private void ConnexionButton_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::ConnexionButton_OnClick"))
            {
                try
                {
                    UserControl child = null;
                    // Chooses the login control when no token is held and the logout control
                    // otherwise; both get their native backend and texts before being shown.
                    if (GlobalVariable.DbCtrl.IsSigned() == false)
                    {
                        LoginUserControl lsuc = new LoginUserControl();
                        NativeLogin nl = new NativeLogin();
                        lsuc.SetLoginBackend(nl);
                        lsuc.UpdateTexts();
                        child = lsuc;
                    }
                    else
                    {
                        LogoutUserControl lsuc = new LogoutUserControl();
                        NativeLogout nl = new NativeLogout();
                        lsuc.SetLogoutBackend(nl);
                        lsuc.UpdateTexts();
                        child = lsuc;
                    }
                    Util.DecorateAndShow(child);
                    // Recomputes the ribbon look from IsSigned() after the dialog call, so a login
                    // or logout made through it is reflected.
                    UpdateConnexionState();
                }
                catch (System.Exception ex)
                {
                    // Any failure is both written to the exception log and shown to the user; it
                    // does not escape the ribbon callback.
                    Util.WriteExceptionLog(ex);
                    Util.ShowError(ex.Message);
                }
            }
        }

        private void ConfigurationButton_OnClick(object sender,
                                                  AddinExpress.MSO.IRibbonControl control,
                                                  bool pressed)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::ConfigurationButton_OnClick"))
            {
                SettingUserControl suc = new SettingUserControl();
                suc.UpdateTexts();
                Util.DecorateAndShow(suc);
            }
        }

        private void InvitationButton_OnClick(object sender,
                                                  AddinExpress.MSO.IRibbonControl control,
                                                  bool pressed)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::InvitationButton_OnClick"))
            {
                // Opens the default browser on the file-reception page with the current token
                // appended as a query value; while signed out the button is hidden.
                System.Diagnostics.Process.Start("https://www2.fileshare.example/file?reception=1&token=" + GlobalVariable.DbCtrl.GetToken());
            }
            
        }



        /// <summary>
        /// Intercepts Outlook's built-in BrowseToAttach command in compose windows.
        /// </summary>
        private void adxRibbonCommandAttachFile_OnAction(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed, ADXCancelEventArgs e)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::adxRibbonCommandAttachFile_OnAction"))
            {
                if (GlobalVariable.DbCtrl.IsSigned())
                {
                    // Only while signed in is the built-in attach dialog cancelled and replaced by
                    // CustomAddAttachment; signed out, Outlook's own dialog runs unchanged.
                    e.Cancel = true;
                    CustomAddAttachment();
                }
            }
        }


        /// <summary>
        /// Outlook is closing
        /// remove all files from temp directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void outlookEvents_Quit(object sender, EventArgs e)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::outlookEvents_Quit"))
            {
                Util.DeleteAllFilesIn(GlobalVariable.LocalTempPath);
            }
        }

        /// <summary>
        /// Log version information about the product,
        /// Windows and Outlook...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> </param>
        private void outlookEvents_Startup(object sender, System.EventArgs e)
        {
            using (BracketLog log = new BracketLog("Talnoren::AddinModule::outlookEvents_Startup"))
            {
                // Three log lines are written: product version, Windows version with OS bitness,
                // and Outlook version with process bitness. For example, 32-bit Outlook on 64-bit
                // Windows logs "x64" for Windows and "x86" for Outlook.
                Util.WriteLog(GlobalVariable.DbCtrl.GetProductVersion(), "Version");

                string w64;
                if (Environment.Is64BitOperatingSystem)
                    w64 = "x64";
                else
                    w64 = "x86";
                Util.WriteLog(string.Format("{0} {1}", Environment.OSVersion, w64), "Windows version");



                string o64;
                if (Environment.Is64BitProcess)
                    o64 = "x64";
                else
                    o64 = "x86";
                Util.WriteLog(string.Format("{0} {1}", OutlookApp().Version, o64), "Outlook version");
            }
        }

        #endregion

    }

    /// <summary>
    /// Holds account state and size limits in memory. Only the token, user name, attachment
    /// threshold, client id and user id are written to the registry; each is turned into a string
    /// and passed through Util.GetXorEncryptDecrypt with 11.
    /// </summary>
    internal class TalnoRenDbCtrl : IDbCtrl
    {

        private string offerLabel;
        private string username;
        private string password;
        private string lastExpiryDate;
        private string token;
        private string outlookTempPath;
        /// <summary>
        /// Both thresholds are byte counts; the link threshold is never saved, only set at start-up
        /// or from Outlook's Preferences key.
        /// </summary>
        private int attachmentSizeThreshold;
        private int linkFileSizeThreshold;
        private int clientId;
        private int userId;

        public TalnoRenDbCtrl()
        {
            offerLabel = "";
            token = "";
            username = "";
            attachmentSizeThreshold = 0;
            clientId = 0;
            userId = 0;
        }

        public virtual void Save()
        {

            // CreateSubKey opens the key, creating it if it is absent, so the first Save after
            // install also builds the key.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(GlobalVariable.SubKeyRegistry);
            if (key != null)
            {
                key.SetValue("Token", Util.GetXorEncryptDecrypt(token, 11));
                key.SetValue("UserName", Util.GetXorEncryptDecrypt(username, 11));
                key.SetValue("AttachmentSizeThreshold", Util.GetXorEncryptDecrypt(attachmentSizeThreshold.ToString(), 11));
                key.SetValue("ClientId", Util.GetXorEncryptDecrypt(clientId.ToString(), 11));
                key.SetValue("UserId", Util.GetXorEncryptDecrypt(userId.ToString(), 11));
                key.Close();
            }
        }
        public virtual void Load()
        {

            // Runs first, so if no Outlook key is found the exception leaves the stored token
            // unread and the add-in starts signed out.
            refreshOutlookRegistryKey( );

            RegistryKey key = Registry.CurrentUser.OpenSubKey(GlobalVariable.SubKeyRegistry);
            if (key != null)
            {
                // Missing values fall back to the GetValue defaults: empty strings, 10485760 for
                // the threshold and 0 for the ids. Numbers are parsed as long and then cast to
                // int, so a text that is not a number throws FormatException to the caller.
                token = Util.GetXorEncryptDecrypt(key.GetValue("Token", "").ToString(), 11);
                username = Util.GetXorEncryptDecrypt(key.GetValue("UserName", "").ToString(), 11);
                attachmentSizeThreshold = (int)long.Parse(Util.GetXorEncryptDecrypt(key.GetValue("AttachmentSizeThreshold", 10485760).ToString(), 11));
                clientId = (int)long.Parse(Util.GetXorEncryptDecrypt(key.GetValue("ClientId", 0).ToString(), 11));
                userId = (int)long.Parse(Util.GetXorEncryptDecrypt(key.GetValue("UserId", 0).ToString(), 11));
                key.Close();
            }
        }

        public virtual string GetProductVersion()
        {
            return GlobalVariable.VersionString;
        }

        public virtual string GetContact()
        {
            return GlobalVariable.ContactString;
        }
        public virtual string GetOfferLabel()
        {
            return offerLabel;
        }

        public virtual string GetUsername()
        {
            return username;
        }

        public virtual string GetPassword()
        {
            return password;
        }

        public virtual Int32 GetAttachmentSizeThreshold()
        {
            return attachmentSizeThreshold;

        }

        public virtual string GetLastExpiryDate()
        {
            return lastExpiryDate;
        }

        public virtual bool IsSigned()
        {
            // Signed in means only that a non-null, non-empty token is held; the token is not
            // checked against the server here.
            return !string.IsNullOrEmpty(token);
        }

        public virtual string GetOutlookTempPath()
        {
            return outlookTempPath;
        }

        public virtual int GetClientId()
        {
            return clientId;
        }

        public virtual int GetUserId()
        {
            return userId;
        }

        public virtual int GetLinkFileSizeThreshold()
        {
            return linkFileSizeThreshold;
        }

        public virtual void SetOfferLabel(string __label)
        {
            offerLabel = __label;
        }

        public virtual void SetUsername(string __username)
        {
            username = __username;
        }

        public virtual void SetPassword(string __password)
        {
            password = __password;
        }

        /// <summary>
        /// Unlike the other setters, this one saves to the registry right away.
        /// </summary>
        public virtual void SetAttachmentSizeThreshold(Int32 __sizeThreshold)
        {
            attachmentSizeThreshold = __sizeThreshold;
            Save();
        }

        public virtual void SetLastExpiryDate(string __date)
        {
            lastExpiryDate = __date;
        }

        public virtual string GetToken()
        {
            return token;
        }

        public virtual void SetToken(string __token)
        {
            // A null or unchanged token is ignored, which also avoids a needless registry write; a
            // changed token, including an empty one, is saved.
            if (__token != null && string.Equals(token, __token) == false)
            {
                token = __token;
                Save();
            }
        }

        /// <summary>
        /// Returns every field to the signed-out defaults, with the threshold back to 10485760, and
        /// saves, so the registry also holds an empty token.
        /// </summary>
        public virtual void Reset()
        {
            offerLabel = "";
            username = "";
            password = "";
            lastExpiryDate = "";
            token = "";
            attachmentSizeThreshold = 10485760;
            clientId = 0;
            userId = 0;
            Save();
        }

        public virtual void SetClientId(int __clientId)
        {
            clientId = __clientId;
        }
        public virtual void SetUserId(int __userId)
        {
            userId = __userId;
        }
        public virtual void SetLinkFileSizeThreshold(int __sizeThreshold)
        {
            linkFileSizeThreshold = __sizeThreshold;
        }

        protected void refreshOutlookRegistryKey()
        {
            // Tries Outlook versions from 16.0 down to 10.0, replacing "%" with the number; after
            // 10.0 fails, v reaches 9 and the method throws, so at most seven keys are tried.
            string s = "SOFTWARE\\Microsoft\\Office\\%.0\\Outlook";
            int v = 16;
            RegistryKey rm;
            while (true)
            {
                rm = Registry.CurrentUser.OpenSubKey(s.Replace("%", v.ToString()));
                if (rm != null)
                    break;
                v--;
                if (v < 10)
                    throw new System.Exception("Outlook configuration not found");
            }

            string[] names = rm.GetSubKeyNames();

            // Looks for the Security subkey by name among the subkeys; OutlookSecureTempFolder
            // becomes the temp path, or an empty string if that value is absent.
            Util.TermMatcher t = new Util.TermMatcher("Security");
            if (Array.Exists(names, t.IsMatch))
            {
                RegistryKey rs = rm.OpenSubKey(t.GetTerm());
                outlookTempPath = rs.GetValue("OutlookSecureTempFolder", "").ToString();
                rs.Close();
            }

            t.SetTerm("Preferences");
            if (Array.Exists(names, t.IsMatch))
            {
                RegistryKey rs = rm.OpenSubKey(t.GetTerm());
                // MaximumAttachmentSize is multiplied by 1024 before it is stored, so 20480
                // becomes 20971520. A missing value reads as -1, and 0 or less leaves the current
                // link threshold unchanged.
                long n = long.Parse(rs.GetValue("MaximumAttachmentSize", "-1").ToString());
                if (n > 0)
                {
                    SetLinkFileSizeThreshold((int)(n * 1024));
                }

                rs.Close();
            }
            rm.Close();
        }
    }


}
