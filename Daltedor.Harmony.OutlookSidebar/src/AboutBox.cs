/*
 * Shows the About dialog, filling its version line, background image, title, link text and colors
 * from the branding configuration and current theme when the form loads. The constructor records
 * whether the edition is enterprise, Init builds the designer controls, and OnLoad then reads and
 * repositions those controls, so Init has to run before OnLoad. The link's click handler opens the
 * branding's about URL.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using com.daltedor.utils.ui;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.UI;
using Daltedor.Utils;
using Daltedor.Windows.Forms;

namespace Daltedor.Harmony.OutlookSidebar
{
	/// <summary>
	/// A form that used to indicate what product is this and its version
	/// </summary>
	public partial class AboutBox : AboutBoxBase
	{
		/// <summary>
		/// Read from harmony once, in the constructor; it decides whether license text goes into
		/// the version line.
		/// </summary>
		private readonly bool _isEnterprise;
		/// <summary>
		/// Creates a new instance of the AboutBox form.
		/// </summary>
		public AboutBox(IHarmony harmony) : base(harmony)
		{
            _isEnterprise = harmony.IsEnterprise;
		}

		/// <summary>
		/// Initializes the dialog.
		/// </summary>
		protected override void Init()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Backing field for LicenseInformation. It stays null until a caller sets it, and OnLoad
		/// then falls back to a default label.
		/// </summary>
		private string br;
		private LinkLabelEx lnkObvaro;
		public string LicenseInformation
		{
			get{return br;}
			set{br=value;}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Null or empty license text becomes "Enterprise Edition". That text is used only when
			// _isEnterprise is set; otherwise the version line's third placeholder is empty.
			string licenseInformation = string.IsNullOrEmpty(LicenseInformation) ? "Enterprise Edition" : LicenseInformation;

		    string licenseEnterprise = _isEnterprise ? licenseInformation : String.Empty;
            var ver = CombineVersions(AssemblyVersion, _brandingConfiguration.Version);
		    string template = _brandingConfiguration.VersionFormat;
			// A branding image wins; otherwise the dark or light dialog resource is picked by the
			// current theme.
			var resourceDialog = _brandingConfiguration.Dialog255x270 ?? (ThemeUtils.IsDarkMode() ? Properties.Resources.Dark_Dialog : Properties.Resources.Dialog);
			// Scale factors from image size to panel size, e.g. a panel 255 wide and an image 510
			// wide gives 0.5.
			float per = (float)pblImage.Size.Width / resourceDialog.Width;
			float per2 = (float)pblImage.Size.Height / resourceDialog.Height;
			pblImage.BackgroundImage = Daltedor.Utils.UIUtil.scaleImage(pblImage, resourceDialog, per, per2);
			// Limits the version label's width to the scaled image's width minus the label's left
			// offset. A height of 0 sets no height limit.
			lblVersion.MaximumSize = new System.Drawing.Size(pblImage.BackgroundImage.Width - lblVersion.Left, 0);
			Text = Text.Replace("harmon.ie", _brandingConfiguration.FullProductName);
			// The branding template gets the combined version as {0}, a line break as {1} and the
			// license text as {2}.
			lblVersion.Text = String.Format(template, ver, Environment.NewLine, licenseEnterprise);
			lnkObvaro.Text = lnkObvaro.Text.Replace("harmon.ie", _brandingConfiguration.FullProductName);
            lblVersion.ForeColor = Sidebar.Theme.CollapseColor;
            lblDescription.ForeColor = Sidebar.Theme.CollapseColor;
            if (_brandingConfiguration.AboutDescription != null)
                lblDescription.Text = _brandingConfiguration.AboutDescription;
			// In high contrast mode the panel also draws its background image itself, at the
			// top-left corner, on every paint.
			if (ThemeUtils.IsHighContrast())
				pblImage.Paint += PblImage_Paint;
			// Stacks the labels from the panel's bottom: bottom 270 and description height 40 give
			// top 230, then a version height of 30 gives top 200.
			lblDescription.Top = pblImage.ClientRectangle.Bottom - lblDescription.Height;
			lblVersion.Top = lblDescription.Top - lblVersion.Height;
		}

		private void PblImage_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawImage(pblImage.BackgroundImage, 0, 0);
		}

		private void lnkObvaro_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(_brandingConfiguration.ProductURLAbout);
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose; base cleanup always runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
