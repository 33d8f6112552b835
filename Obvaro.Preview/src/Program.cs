using System;
using System.Windows.Forms;
using Daltedor.Utils;

[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.config")]

namespace Obvaro.Preview
{
	static class Program
	{
		/// <summary>
		/// Arguments as PreviewArgs reads them. The template picker is shown as a dialog over the
		/// owner window; any other preview runs as the application's main window.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			var previewArgs = PreviewArgs.Create(args);
			var form = new frmPreview(previewArgs);
			if (previewArgs.isModalType())
				form.showModal(new Win32WindowWrapper(previewArgs.parentHWND));
			else
				Application.Run(form);
		}
	}
}
