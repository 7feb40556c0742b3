using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using QuaneniaSoftware.WinUICore;

internal sealed class SyntaxEditorLicenseProvider : QuaneniaSoftware.Products.QuaneniaLicenseProvider {
    private static string trialKey;
    private static string keySeed;
    private static string extendedTrialKey;
    public SyntaxEditorLicenseProvider() {}
    protected  sealed override QuaneniaSoftware.Products.QuaneniaLicense ValidateLicense(System.ComponentModel.LicenseContext context, System.Type type, object instance) {
        string licensee = null;
        string licenseKey = null;
        QuaneniaSoftware.Products.QuaneniaLicenseSourceLocation sourceLocation = default(QuaneniaSoftware.Products.QuaneniaLicenseSourceLocation);
        string registryPath = (Module.DecryptString("", 14) + AssemblyInfo.Product + Module.DecryptString("", 14) + AssemblyInfo.Platform + Module.DecryptString("", 14) + AssemblyInfo.Version.Substring(0, 3));
        int keySum = 0;
        for (int i = 0; (i < keySeed.Length); i++) {
            keySum = (keySum + ((int)(keySeed[i])));
        }
        switch (AssemblyInfo.LicenseType) {
            case QuaneniaSoftware.Products.AssemblyLicenseType.Trial:
            case QuaneniaSoftware.Products.AssemblyLicenseType.Evaluation:
                licensee = Module.DecryptString("", 14);
                licenseKey = trialKey;
                sourceLocation = QuaneniaSoftware.Products.QuaneniaLicenseSourceLocation.Licenser;
                break;
            default:
                if ((context != null) && (context.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)) {
                    GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
                    if (licenseKey == null) {
                        registryPath = (Module.DecryptString("", 14) + registryPath.Substring(8));
                        GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
                    }
                    break;
                }
                GetLicenseInfoFromAssemblyContext(context, type, System.Reflection.Assembly.GetEntryAssembly(), keySum, out licensee, out licenseKey, out sourceLocation);
                if (licenseKey == null) {
                    System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
                    for (int index = 0; (index < assemblies.Length); index++) {
                        System.Reflection.Assembly assembly = assemblies[index];
                        GetLicenseInfoFromAssemblyContext(context, type, assembly, keySum, out licensee, out licenseKey, out sourceLocation);
                        if (licenseKey != null) {
                            break;
                        }
                    }
                }
                if (licenseKey == null) {
                    GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
                    if (licenseKey == null) {
                        registryPath = (Module.DecryptString("", 14) + registryPath.Substring(8));
                        GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
                    }
                }
                break;
        }
        if (licensee == null) {
            licensee = string.Empty;
        }
        if (licenseKey == null) {
            licenseKey = string.Empty;
        }
        LicenseData data = null;
        LicenseData.LicenseErrorCode errorCode = LicenseData.LicenseErrorCode.Unknown;
        bool failed = false;
        QuaneniaSoftware.Products.QuaneniaLicense license = null;
        try {
            data = new LicenseData(licensee, licenseKey);
            if ((data.GetLicenseType() == QuaneniaSoftware.Products.AssemblyLicenseType.Runtime) && (sourceLocation == QuaneniaSoftware.Products.QuaneniaLicenseSourceLocation.Registry)) {
                if (licenseKey == extendedTrialKey) {
                    data.SetExpirationDate(System.DateTime.Today.AddDays(15));
                }
                else {
                    ushort allowedDays = data.GetBuildNumber();
                    int remainingDays = Math.Max(0, (data.GetExpirationDate() - System.DateTime.Today).Days);
                    if (remainingDays > allowedDays) {
                        errorCode = LicenseData.LicenseErrorCode.WriteFailed;
                    }
                    else {
                        data.SetBuildNumber(((ushort)(remainingDays)));
                    }
                }
                try {
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath, true);
                    key.SetValue(Module.DecryptString("", 14), data.GetRawKey());
                    key.Close();
                }
                catch (System.Exception ) {
                }
            }
            if ((context != null) && (context.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)) {
                if (data.GetEdition() == LicenseData.LicenseEdition.Enterprise) {
                    errorCode = LicenseData.LicenseErrorCode.ReadFailed;
                }
            }
        }
        catch (LicenseData.LicenseException ex) {
            errorCode = ((LicenseData.LicenseErrorCode)(ex.GetErrorCode()));
            failed = true;
        }
        catch (System.Exception ) {
            errorCode = LicenseData.LicenseErrorCode.InvalidLength;
            failed = true;
        }
        if (!failed) {
            license = CreateLicense(AssemblyInfo, licensee, licenseKey, sourceLocation, ((int)(errorCode)), ((byte)(data.GetProduct())), data.GetMajorVersion(), data.GetMinorVersion(), data.GetLicenseType(), data.GetValidationCode(), data.GetPlatform(), ((int)(data.GetBuildNumber())), data.GetExpirationDate());
        }
        else {
            license = CreateLicense(AssemblyInfo, licensee, licenseKey, sourceLocation, ((int)(errorCode)));
        }
        if ((context != null) && (data != null) && license.IsValid) {
            data.SetEdition(LicenseData.LicenseEdition.Enterprise);
            QuaneniaSoftware.Security.Cryptography.CryptoHelper crypto = new QuaneniaSoftware.Security.Cryptography.CryptoHelper();
            context.SetSavedLicenseKey(type, crypto.EncryptString((data.GetRawKey() + Module.DecryptString("", 14) + data.GetProductKey()), keySum));
        }
        return license;
    }
    protected  sealed override QuaneniaSoftware.Products.AssemblyInfo AssemblyInfo {
        get {
            return QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance;
        }
    }
    static SyntaxEditorLicenseProvider() {
        trialKey = Module.DecryptString("", 12);
        keySeed = Module.DecryptString("", 12);
        extendedTrialKey = Module.DecryptString("", 12);
    }
}
internal class SnippetListAdapter : IMemberListSink {
    private SnippetList list;
    internal SnippetListAdapter(SnippetList list) {
        this.list = list;
    }
    public void Deactivate() {
        list.CancelPopup();
    }
    void IMemberListSink.CloseMemberListForm() {
        this.Deactivate();
    }
    public void Commit() {
        list.CommitOrCancelPopup();
    }
    void IMemberListSink.Complete() {
        this.Commit();
    }
    public void FocusList() {
        list.Focus();
    }
    void IMemberListSink.RestoreFocus() {
        this.FocusList();
    }
    public void Dismiss() {}
    void IMemberListSink.InsertSelectedItem() {
        this.Dismiss();
    }
    public void HandleCancel(System.ComponentModel.CancelEventArgs e) {}
    void IMemberListSink.RaiseClosed(System.ComponentModel.CancelEventArgs e) {
        this.HandleCancel(e);
    }
    public void HandleClosing(System.ComponentModel.CancelEventArgs e) {}
    void IMemberListSink.RaiseClosing(System.ComponentModel.CancelEventArgs e) {
        this.HandleClosing(e);
    }
    public void NotifySelected(System.EventArgs e) {}
    void IMemberListSink.RaiseSelectedItemChanged(System.EventArgs e) {
        this.NotifySelected(e);
    }
    public void NotifyChanged(System.EventArgs e) {}
    void IMemberListSink.RaiseDescriptionRequested(System.EventArgs e) {
        this.NotifyChanged(e);
    }
}
internal class SnippetPopup : QuaneniaSoftware.WinUICore.PopupControl {
    private SnippetList list;
    public SnippetPopup(QuaneniaSoftware.SyntaxEditor.IntelliPrompt intelliPrompt, string text, QuaneniaSoftware.SyntaxEditor.CodeSnippetFolder folder, QuaneniaSoftware.SyntaxEditor.CodeSnippetTypes types) {
        this.InitializeComponent();
        base.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
        this.BackColor = System.Drawing.SystemColors.Highlight;
        this.DropShadowEnabled = false;
        this.TabStop = false;
        this.list = new SnippetList(intelliPrompt, text, folder, types);
        this.list.Parent = this;
        this.Size = new System.Drawing.Size((this.list.Width + 2), (this.list.Height + 2));
        this.list.Location = new System.Drawing.Point(1, 1);
    }
    private void InitializeComponent() {
        this.SuspendLayout();
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(292, 61);
        this.ControlBox = false;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = Module.DecryptString("", 15);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.ResumeLayout(false);
    }
    protected  override void OnActivated(System.EventArgs e) {
        base.OnActivated(e);
        if (!this.list.Focused) {
            this.list.Focus();
        }
    }
    protected  override void OnDisplayed(System.EventArgs e) {
        base.OnDisplayed(e);
        this.list.SetBlinkInterval(500);
        this.list.PopulateItems();
    }
    protected  override void OnGotFocus(System.EventArgs e) {
        base.OnGotFocus(e);
        this.list.Focus();
    }
    protected  override void OnHiding(System.EventArgs e) {
        this.list.SetBlinkInterval(0);
        this.list.CancelPopup();
        base.OnHiding(e);
    }
    protected  override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
        base.OnKeyDown(e);
        if (!e.Handled) {
            this.list.HandleKeyDown(e.KeyCode);
            e.Handled = true;
        }
    }
    protected  override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
        base.OnKeyPress(e);
        if (!e.Handled) {
            this.list.HandleKeyPress(e.KeyChar);
            e.Handled = true;
        }
    }
}
