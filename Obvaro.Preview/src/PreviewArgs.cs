using System;
using System.Linq;
using Daltedor.Native;
using com.daltedor.utils;

namespace Obvaro.Preview
{
	/// <summary>
	/// The preview's command line, also sent later as a WM_COPYDATA message: URL, preview type,
	/// item name, owner window, the delimiter, the sign-in arguments (five with cookies, else user
	/// name and password), then detect-web-apps flag, site URL, login URL, login-completed URL,
	/// extra arguments (the content type id for the template picker) and the listener window.
	/// </summary>
	public class PreviewArgs
	{
		public const string argsDelimiter = "___argsDelimiter___";
		private const string NoLogin = "nologin";
		private const string NoExtraArgs = "extraArgs";
		private const int TrailingCount = 6;

		public string previewUrl;
		public string previewType;
		public string itemName;
		public IntPtr parentHWND;
		public AuthArgs authArgs;
		public bool detectOfficeWebApps;
		public string siteUrl;
		public string loginUrl;
		public string loginUrlCompleted;
		public string extraArgs;
		public string contentTypeId;
		public IntPtr listenerHWND;
		/// <summary>The "id:" entry of the comma-separated extra arguments; null without one.</summary>
		public string previewId;
		/// <summary>A simple preview whose URL is a local file is read from disk.</summary>
		public bool loadPageLocally;
		/// <summary>Title of the sidebar listener window; no caller passes one.</summary>
		public string shellTitle;

		public static PreviewArgs Create(string[] args)
		{
			int delimiter = Array.IndexOf(args, argsDelimiter);
			int trailing = args.Length - TrailingCount;
			var auth = args.Skip(delimiter + 1).Take(trailing - delimiter - 1);
			var result = new PreviewArgs
			{
				previewUrl = args[0],
				previewType = args[1],
				itemName = args[2],
				parentHWND = new IntPtr(long.Parse(args[3])),
				authArgs = AuthArgs.Create(new string[Math.Max(0, 5 - auth.Count())].Concat(auth).ToArray()),
				detectOfficeWebApps = bool.Parse(args[trailing]),
				siteUrl = args[trailing + 1],
				loginUrl = args[trailing + 2] == NoLogin ? null : args[trailing + 2],
				loginUrlCompleted = args[trailing + 3] == NoLogin ? null : args[trailing + 3],
				extraArgs = args[trailing + 4] == NoExtraArgs ? null : args[trailing + 4],
				contentTypeId = args[trailing + 4],
				listenerHWND = new IntPtr(long.Parse(args[trailing + 5]))
			};
			if (result.extraArgs != null)
				result.previewId = result.extraArgs.Split(',').Where(a => a.StartsWith("id:")).Select(a => a.Substring(3)).FirstOrDefault();
			Uri uri;
			result.loadPageLocally = result.isSimplePreviewType() && Uri.TryCreate(result.previewUrl, UriKind.Absolute, out uri) && uri.IsFile;
			return result;
		}

		public bool isBeldadexPreviewType() { return previewType == PreviewType.Beldadex; }
		public bool isMailPreviewType() { return previewType == PreviewType.Mail; }
		public bool isImagePreviewType() { return previewType == PreviewType.Image; }
		public bool isSimplePreviewType() { return previewType == PreviewType.Simple; }
		public bool isNotSupportedPreviewType() { return previewType == PreviewType.NotSupported; }
		public bool isOfficePreviewType() { return previewType == PreviewType.Word || previewType == PreviewType.Excel || previewType == PreviewType.Ppt; }

		/// <summary>
		/// The template picker is a dialog started afresh each time; other previews stay open and
		/// take new items by message.
		/// </summary>
		public bool isModalType() { return isBeldadexPreviewType(); }
	}
}
