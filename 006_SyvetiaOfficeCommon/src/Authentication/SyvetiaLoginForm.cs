/*
 * Modal login dialog that sends the entered email and password to the API client under a
 * cancellation token. It closes with OK on success, or shows an error and a cancel button on
 * failure. A timer reveals a slow-response notice and the cancel button while a login is pending.
 * The form switches between entry, in-progress and response states by toggling panel visibility.
 */
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.Data;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Unity;

namespace Syvetia.Office.Common.Authentication
{
  public class SyvetiaLoginForm : Form
  {
    /// <summary>
    /// Recreated for each login attempt, so Cancel affects only the latest request.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    private IContainer components;
    private Panel panelLoginForm;
    private Label label2;
    private Label label1;
    private Button loginButton;
    private TextBox password;
    private TextBox emailAddress;
    private Panel panelLoggingIn;
    private PictureBox pictureBox1;
    private Panel panelCancel;
    private Label label3;
    private Button btnCancel;
    private Panel panelClose;
    private Button btnClose;
    private Label labelError;
    private Label labelSuccess;
    private Label labelTimeout;
    private System.Windows.Forms.Timer loginTimer;
    private Panel panelResponse;

    [Dependency]
    public ICommonApiClient CommonApiClient { get; set; }

    [Dependency]
    public IUserDataManager UserDataManager { get; set; }

    public SyvetiaLoginForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Hides Form.ShowDialog, so it runs only when called through a SyvetiaLoginForm reference.
    /// The dialog is parented to the host process main window, so it stays modal over it.
    /// </summary>
    public new DialogResult ShowDialog()
    {
      // Wraps the host process's main window handle so it can act as the dialog owner. The handle
      // is released once the dialog returns.
      var windowWrapper = new NativeWindow();
      windowWrapper.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);

      var result = base.ShowDialog(windowWrapper);

      windowWrapper.ReleaseHandle();

      return result;
    }

    private void Reset()
    {
      panelLoggingIn.Visible = false;
      labelSuccess.Visible = false;
      labelError.Visible = false;
      labelTimeout.Visible = false;
      panelCancel.Visible = false;
      panelClose.Visible = false;
      panelLoginForm.Visible = true;
      panelLoginForm.Enabled = true;
    }

    /// <summary>
    /// After a successful login, Close is called and execution continues to the lines below, so
    /// user data is persisted on both the success and failure paths. Cancellation returns early
    /// without persisting.
    /// </summary>
    private async void loginButton_Click(object sender, EventArgs e)
    {
      Reset();
      panelLoginForm.Enabled = false;
      panelLoggingIn.Visible = true;
      loginTimer.Enabled = true;
      _cancellationTokenSource = new CancellationTokenSource();

      try
      {

        if (await CommonApiClient.LogIn(emailAddress.Text, password.Text, _cancellationTokenSource.Token))
        {
          DialogResult = DialogResult.OK;
          Close();
        }
        else
        {
          labelError.Visible = true;
          panelCancel.Visible = true;
        }
      }
      catch (TaskCanceledException)
      {
        panelLoginForm.Enabled = true;
        return;
      }

      // Stopping the timer here keeps the slow notice from appearing after a reply has arrived.
      loginTimer.Enabled = false;
      labelTimeout.Visible = false;

      panelLoggingIn.Visible = false;
      panelLoginForm.Enabled = true;

      UserDataManager.PersistUserData();
    }

    /// <summary>
    /// Fires every 10000 ms while enabled, so the notice first appears ten seconds after the login
    /// starts.
    /// </summary>
    private void loginTimer_Tick(object sender, EventArgs e)
    {
      labelTimeout.Visible = true;
      panelCancel.Visible = true;
    }

    /// <summary>
    /// The button's DialogResult is Cancel, so besides cancelling the request the click also closes
    /// the modal dialog, and ShowDialog returns Cancel.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      loginTimer.Enabled = false;
      _cancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// The components container owns the timer, so disposing it also releases the timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
      var resources = new ComponentResourceManager(typeof(SyvetiaLoginForm));
      panelLoginForm = new Panel();
      label2 = new Label();
      label1 = new Label();
      loginButton = new Button();
      password = new TextBox();
      emailAddress = new TextBox();
      panelLoggingIn = new Panel();
      label3 = new Label();
      pictureBox1 = new PictureBox();
      panelCancel = new Panel();
      btnCancel = new Button();
      panelClose = new Panel();
      btnClose = new Button();
      labelError = new Label();
      labelSuccess = new Label();
      labelTimeout = new Label();
      loginTimer = new System.Windows.Forms.Timer(components);
      panelResponse = new Panel();
      panelLoginForm.SuspendLayout();
      panelLoggingIn.SuspendLayout();
      ((ISupportInitialize)pictureBox1).BeginInit();
      panelCancel.SuspendLayout();
      panelClose.SuspendLayout();
      panelResponse.SuspendLayout();
      SuspendLayout();
      // 
      // panelLoginForm
      // 
      panelLoginForm.Controls.Add(label2);
      panelLoginForm.Controls.Add(label1);
      panelLoginForm.Controls.Add(loginButton);
      panelLoginForm.Controls.Add(password);
      panelLoginForm.Controls.Add(emailAddress);
      panelLoginForm.Dock = DockStyle.Top;
      panelLoginForm.Location = new Point(0, 0);
      panelLoginForm.Margin = new Padding(0);
      panelLoginForm.MinimumSize = new Size(340, 0);
      panelLoginForm.Name = "panelLoginForm";
      panelLoginForm.Size = new Size(340, 135);
      panelLoginForm.TabIndex = 6;
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new Point(29, 59);
      label2.Name = "label2";
      label2.Size = new Size(86, 13);
      label2.TabIndex = 10;
      label2.Text = "Syvetia Password";
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new Point(29, 19);
      label1.Name = "label1";
      label1.Size = new Size(94, 13);
      label1.TabIndex = 9;
      label1.Text = "Syvetia Login Email";
      // 
      // loginButton
      // 
      loginButton.Location = new Point(32, 98);
      loginButton.Name = "loginButton";
      loginButton.Size = new Size(75, 23);
      loginButton.TabIndex = 8;
      loginButton.Text = "Log In";
      loginButton.UseVisualStyleBackColor = true;
      loginButton.Click += loginButton_Click;
      // 
      // password
      // 
      password.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      password.Location = new Point(138, 54);
      password.Name = "password";
      password.PasswordChar = '*';
      password.Size = new Size(170, 22);
      password.TabIndex = 7;
      // 
      // emailAddress
      // 
      emailAddress.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      emailAddress.Location = new Point(138, 14);
      emailAddress.Name = "emailAddress";
      emailAddress.Size = new Size(170, 22);
      emailAddress.TabIndex = 6;
      // 
      // panelLoggingIn
      // 
      panelLoggingIn.Controls.Add(label3);
      panelLoggingIn.Controls.Add(pictureBox1);
      panelLoggingIn.Dock = DockStyle.Top;
      panelLoggingIn.Location = new Point(0, 135);
      panelLoggingIn.MinimumSize = new Size(340, 0);
      panelLoggingIn.Name = "panelLoggingIn";
      panelLoggingIn.Size = new Size(340, 31);
      panelLoggingIn.TabIndex = 7;
      panelLoggingIn.Visible = false;
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new Point(135, 9);
      label3.Name = "label3";
      label3.Size = new Size(66, 13);
      label3.TabIndex = 1;
      label3.Text = "Logging In...";
      // 
      // pictureBox1
      // 
      pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
      pictureBox1.Location = new Point(109, 2);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new Size(20, 20);
      pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
      pictureBox1.TabIndex = 0;
      pictureBox1.TabStop = false;
      // 
      // panelCancel
      // 
      panelCancel.Controls.Add(btnCancel);
      panelCancel.Dock = DockStyle.Bottom;
      panelCancel.Location = new Point(0, 324);
      panelCancel.Name = "panelCancel";
      panelCancel.Size = new Size(340, 31);
      panelCancel.TabIndex = 8;
      panelCancel.Visible = false;
      // 
      // btnCancel
      // 
      btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new Point(252, 3);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size(75, 23);
      btnCancel.TabIndex = 0;
      btnCancel.Text = "Cancel";
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += btnCancel_Click;
      // 
      // panelClose
      // 
      panelClose.Controls.Add(btnClose);
      panelClose.Dock = DockStyle.Bottom;
      panelClose.Location = new Point(0, 295);
      panelClose.Name = "panelClose";
      panelClose.Size = new Size(340, 29);
      panelClose.TabIndex = 9;
      panelClose.Visible = false;
      // 
      // btnClose
      // 
      btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnClose.DialogResult = DialogResult.OK;
      btnClose.Location = new Point(252, 3);
      btnClose.Name = "btnClose";
      btnClose.Size = new Size(75, 23);
      btnClose.TabIndex = 0;
      btnClose.Text = "Close";
      btnClose.UseVisualStyleBackColor = true;
      // 
      // labelError
      // 
      labelError.Dock = DockStyle.Top;
      labelError.ForeColor = Color.Red;
      labelError.Location = new Point(0, 66);
      labelError.Name = "labelError";
      labelError.Padding = new Padding(5, 0, 5, 0);
      labelError.Size = new Size(340, 23);
      labelError.TabIndex = 11;
      labelError.Text = "Sorry but the email address or password you entered is incorrect.";
      labelError.Visible = false;
      // 
      // labelSuccess
      // 
      labelSuccess.Dock = DockStyle.Top;
      labelSuccess.Location = new Point(0, 0);
      labelSuccess.Name = "labelSuccess";
      labelSuccess.Padding = new Padding(5, 0, 5, 0);
      labelSuccess.Size = new Size(340, 33);
      labelSuccess.TabIndex = 12;
      labelSuccess.Text = "You have been logged in successfully! Close this window to continue.";
      labelSuccess.Visible = false;
      // 
      // labelTimeout
      // 
      labelTimeout.Dock = DockStyle.Top;
      labelTimeout.Location = new Point(0, 33);
      labelTimeout.Name = "labelTimeout";
      labelTimeout.Padding = new Padding(5, 0, 5, 0);
      labelTimeout.Size = new Size(340, 33);
      labelTimeout.TabIndex = 13;
      labelTimeout.Text = "Things seem to be taking longer than normal. Feel free to wait or you can cancel and try again later.";
      labelTimeout.Visible = false;
      // 
      // loginTimer
      // 
      loginTimer.Interval = 10000;
      loginTimer.Tick += loginTimer_Tick;
      // 
      // panelResponse
      // 
      panelResponse.AutoSize = true;
      panelResponse.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      panelResponse.Controls.Add(labelError);
      panelResponse.Controls.Add(labelTimeout);
      panelResponse.Controls.Add(labelSuccess);
      panelResponse.Dock = DockStyle.Top;
      panelResponse.Location = new Point(0, 166);
      panelResponse.Name = "panelResponse";
      panelResponse.Size = new Size(340, 89);
      panelResponse.TabIndex = 14;
      // 
      // SyvetiaLoginForm
      // 
      AcceptButton = loginButton;
      AutoScaleDimensions = new SizeF(96F, 96F);
      AutoScaleMode = AutoScaleMode.Dpi;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      ClientSize = new Size(340, 355);
      Controls.Add(panelResponse);
      Controls.Add(panelClose);
      Controls.Add(panelCancel);
      Controls.Add(panelLoggingIn);
      Controls.Add(panelLoginForm);
      Icon = (Icon)resources.GetObject("$this.Icon");
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(340, 39);
      Name = "SyvetiaLoginForm";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Login to Syvetia";
      panelLoginForm.ResumeLayout(false);
      panelLoginForm.PerformLayout();
      panelLoggingIn.ResumeLayout(false);
      panelLoggingIn.PerformLayout();
      ((ISupportInitialize)pictureBox1).EndInit();
      panelCancel.ResumeLayout(false);
      panelClose.ResumeLayout(false);
      panelResponse.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
