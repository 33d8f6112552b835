/*
 * Static helpers for mail integration. The class works out where a message or its attachments
 * should be saved from a serialized location string, and builds small HTML files that link to an
 * attachment. It also removes exported multipart/related parts from an .eml file, strips
 * configured prefixes from subjects, and copies a log file into a folder. Both destination lookups
 * turn the location into a favorite, fall back to a configured default, and end in
 * verifyGetFolder, which throws MailDestinationException when no folder resolves. EML cleanup
 * first calls getPartPositions to collect start/end offset pairs, then addRelevantContent copies
 * everything outside those pairs. Shared static state is the HTML file counter, the last link file
 * and the lazily loaded MailPrefixes.
 */
namespace com.daltedor.sharepoint.sidebar.mail
{
	using global::System;
	
	public class MailHelper : java.lang.Object
	{
		/// <summary>
		/// Thrown by verifyGetFolder when no folder can be resolved. Its message is either
		/// MailMessages.ConfigureLocation or a formatted inaccessible-location text.
		/// </summary>
		[System.Serializable]
		public class MailDestinationException : java.lang.Exception
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 92, 162, 107
			})]
			public MailDestinationException(string msg, global::System.Exception cause) : base(msg, cause) {}
			
			/// <summary>
			/// Same as the two-argument constructor with a null cause.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 93, 130, 107
			})]
			public MailDestinationException(string msg) : this(
				msg, (global::System.Exception)null) {}
			
			/// <summary>
			/// Serialization constructor that passes the info and context on to the base exception.
			/// </summary>
			[IKVM.Attributes.HideFromJava]
			protected MailDestinationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
			
		}
		
		/// <summary>
		/// Concrete CallerID type whose only use here is to supply the instance handed to
		/// Logger.getLogger.
		/// </summary>
		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerID;
		
		/// <summary>
		/// Creates a single instance on the first call and returns that instance afterwards. The
		/// static constructor calls it while creating Log.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerID()
		{
			if (callerID == null) callerID = new CallerIDImpl();
			return callerID;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Read and incremented by createHtmlForAttachment to number its temp-N files. It starts at
		/// 0, so the first files are temp-0.html and temp-0.jpg.
		/// </summary>
		private static long counter;
		
		/// <summary>
		/// Only the newest file from createHTMLLinkFile(string) is kept here. The previous one is
		/// deleted on the next call.
		/// </summary>
		private static global::java.io.File _lastLinkFile;
		
		/// <summary>
		/// Stays null until getOriginalSubject first needs it. initMailPrefixes then fills it with
		/// upper-cased prefixes taken from the configuration.
		/// </summary>
		private static string[] MailPrefixes;
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		
		/// <summary>
		/// Temp-file prefixes used by createEMLTempFile: the first for messages, the second for
		/// attachments.
		/// </summary>
		private const string TMP_MSG_PREFIX = "lotus_mail";
		
		private const string TMP_ATTCH_PREFIX = "lotus_attachment";
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static string openFromObvaro;
		
		/// <summary>
		/// Captures the boundary value, with or without quotes, at the end of a line. The value
		/// must contain an '='. For boundary="----=_Part_1", group 1 is ----=_Part_1.
		/// </summary>
		private const string boundaryPatternStr = "boundary=\"?([^=]*=[^\"]+)\"?$";
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.regex.Pattern boundaryPattern;
		
		/// <summary>
		/// Marks an exported part. getPartPositions looks for it within 300 characters after a
		/// nested part boundary.
		/// </summary>
		private const string SPINAttHeader = "^X-SPIN-E-Exported-Message-Attribs: true$";
		
		/// <summary>
		/// Marks an exported message. getPartPositions looks for it within 300 characters after the
		/// first boundary= match.
		/// </summary>
		private const string SPINHeader = "^X-SPIN-E-Exported-Message: true$";
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.regex.Pattern SPINHeaderPattern;
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.regex.Pattern SPINAttHeaderPattern;
		
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 162, 135, 250, 160, 228, 159, 
			0, 178, 113, 241, 159, 17
		})]
		static MailHelper()
		{
			// Log is created through getCallerID, so the CallerID instance exists before any
			// logging call.
			_lastLinkFile = null;
			Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<MailHelper>.Value.getName(), getCallerID());
			// Ends with JTextUtil.NewLine, so the copied message content starts on a line of its
			// own.
			openFromObvaro = "OpenFromObvaro: true" + com.daltedor.common.JTextUtil.NewLine;
			// With MULTILINE and CASE_INSENSITIVE, ^ and $ match at each line and
			// "Boundary=" also matches. The SPIN patterns use MULTILINE only, so their headers
			// must fill a whole line in exact case.
			boundaryPattern = global::java.util.regex.Pattern.compile(boundaryPatternStr, global::java.util.regex.Pattern.CASE_INSENSITIVE | global::java.util.regex.Pattern.MULTILINE);
			SPINHeaderPattern = global::java.util.regex.Pattern.compile(SPINHeader, global::java.util.regex.Pattern.MULTILINE);
			SPINAttHeaderPattern = global::java.util.regex.Pattern.compile(SPINAttHeader, global::java.util.regex.Pattern.MULTILINE);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(52)]
		public MailHelper() : base()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(63)]
		public static bool isRCP()
		{
			// True when the configuration provider reports a standalone window.
			return com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().hasStandaloneWindow();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 125, 98, 104, 108, 117, 107, 127, 
			1, 127, 0, 103
		})]
		public static string createHTMLLinkFile(string link)
		{
			// Deleting the previous file means repeated calls leave at most one of these files on
			// disk.
			if (_lastLinkFile != null)
			{
				_lastLinkFile.delete();
			}
			// The file gets a hotspot prefix and .html suffix in the default temp directory.
			_lastLinkFile = global::java.io.File.createTempFile("hotspot", ".html");
			// Marked for deletion on exit, which also covers the last file, since no later call
			// replaces it.
			com.daltedor.common.JFileUtil.deleteOnExit(_lastLinkFile);
			global::java.io.BufferedWriter bufferedWriter = 
				new global::java.io.BufferedWriter(new global::java.io.OutputStreamWriter(new global::java.io.FileOutputStream(_lastLinkFile.getAbsolutePath())));
			// The link is used as both href and anchor text and is written without HTML encoding.
			// OutputStreamWriter with no charset uses the platform default.
			bufferedWriter.write(com.daltedor.common.JTextUtil.format("<a href=\"{0}\"> {1} </>", 
			                                                          new object[]
			                                                          {
			                                                          	link,
			                                                          	link
			                                                          }));
			// Closing before returning flushes the buffered anchor, so the returned path points to
			// a complete file.
			bufferedWriter.close();
			return _lastLinkFile.getAbsolutePath();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(81)]
		public static string createHTMLLinkFile(string targetHtmlDir, string fileUrl, string targetFileName)
		{
			// Reorders the arguments: targetHtmlDir comes first here but third in
			// createHtmlForAttachment. No Office Online link is added.
			return createHtmlForAttachment(fileUrl, targetFileName, targetHtmlDir, null);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 106, 162, 105, 100, 99, 105, 100, 
			99
		})]
		private static com.daltedor.sharepoint.sidebar.favorites.IFavorite getUrlFavorite(string fullUrl)
		{
			// Returns null when no configured site matches the URL. The false argument is passed
			// on unchanged.
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = 
				com.daltedor.sharepoint.sidebar.SiteHelper.resolveFullUrlConfiguration(fullUrl, false);
			if (iSiteConfiguration == null)
			{
				return null;
			}
			// A matching site is not enough: the URL must also map to a view item, or the method
			// returns null.
			com.daltedor.sharepoint.view.ViewItem viewItem = com.daltedor.sharepoint.sidebar.SiteHelper.createViewItemFromUrl(iSiteConfiguration, fullUrl);
			if (viewItem == null)
			{
				return null;
			}
			return com.daltedor.sharepoint.sidebar.favorites.Favorite.create(viewItem);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 100, 130, 100, 109, 103, 103, 137, 
			169, 109, 100, 100, 145, 104, 100, 136, 
			104, 159, 1
		})]
		private static com.daltedor.sharepoint.view.ViewItem verifyGetFolder(com.daltedor.sharepoint.sidebar.favorites.IFavorite fav, string verifyErrorMessage, org.eclipse.swt.widgets.Shell shell)
		{
			// Site preparation needs both a matching configuration and a shell. Without a shell,
			// only isInitialized is called.
			if (fav != null)
			{
				com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration iSiteConfiguration = 
					com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfiguration(fav.getSiteUrl());
				if (iSiteConfiguration != null && shell != null)
				{
					// The host is unblocked before the provisioned site is edited, and both happen
					// before getFolder runs.
					com.daltedor.sharepoint.sidebar.SiteHelper.unblockHost(iSiteConfiguration);
					com.daltedor.sharepoint.sidebar.SiteHelper.editProvisionedSiteIfNeeded(iSiteConfiguration, shell);
				}
				fav.isInitialized(true);
			}
			// getFolder is called even when fav is null. Only a null result decides between the
			// two errors below.
			com.daltedor.sharepoint.view.ViewItem viewItem = 
				com.daltedor.sharepoint.sidebar.SiteHelper.getFolder(fav, com.daltedor.sharepoint.sidebar.social.UserProfileHelper.CacheRefreshLevel.CACHE_REFRESH_LEVEL_USER_TREE_CAHCE);
			if (viewItem == null)
			{
				// With no favorite at all, the user gets the generic ConfigureLocation message
				// instead of a formatted one.
				if (fav == null)
				{
					string configureMessage = MailMessages.ConfigureLocation;
					throw new MailHelper.MailDestinationException(configureMessage);
				}
				// Breadcrumbs are preferred for the message, and the full URL is used only when
				// they are null.
				string location = fav.getBreadCrumbs();
				if (location == null)
				{
					location = fav.getFullUrl();
				}
				string favoriteServerTypeDisplayName = 
					com.daltedor.sharepoint.sidebar.favorites.Favorite.getFavoriteServerTypeDisplayName(fav);
				// The caller's pattern gets {0} as the server type display name and {1} as the
				// location.
				string errorMessage = com.daltedor.common.JTextUtil.format(verifyErrorMessage, new object[]
				                                                      {
				                                                      	favoriteServerTypeDisplayName,
				                                                      	location
				                                                      });
				throw new MailHelper.MailDestinationException(errorMessage);
			}
			return viewItem;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 90, 98, 108, 113, 101, 52, 191, 
			3, 98, 150
		})]
		private static void initMailPrefixes()
		{
			try
			{
				// The configured value is a comma-separated list. For example, "Re:,Fw:" becomes
				// ["RE:", "FW:"] after upper-casing.
				string mailPrefixes = MailIntegrationConfiguration.getMailIntegrationConfiguration().getMailPrefixes();
				// Java's split drops trailing empty strings. Items are not trimmed, so spaces
				// around commas remain part of a prefix.
				MailPrefixes = global::java.lang.String.instancehelper_split(mailPrefixes, ",");
				for (int i = 0; i < MailPrefixes.Length; i++)
				{
					MailPrefixes[i] = com.daltedor.common.JTextUtil.toUpper(MailPrefixes[i]);
				}
			}
			catch (global::System.Exception ex)
			{
				// The failure is only logged. If getMailPrefixes throws, MailPrefixes stays null.
				Log.log(global::java.util.logging.Level.SEVERE, "Failed initialization of Mail Prefixes", ex);
			}
		}
		
		/// <summary>
		/// Finds exported multipart/related parts and returns their start and end offsets as
		/// consecutive Integer pairs, in increasing order. An empty vector means the file could not
		/// be read, has no boundary= line, or lacks the exported-message header near that line.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 54, 162, 103, 103, 106, 163, 104, 
			99, 127, 1, 106, 105, 107, 107, 127, 
			20, 106, 105, 107, 114, 53, 134, 3, 
			200, 102, 107, 108, 107, 127, 10, 127, 
			4, 106, 102, 107, 127, 20, 106, 102, 
			107, 127, 2, 34, 136, 127, 4, 106, 
			99, 107, 111, 238, 44, 255, 43, 86, 
			99, 153
		})]
		private static java.util.Vector getPartPositions(string origFile)
		{
			java.util.Vector positions = new java.util.Vector();
			java.lang.StringBuffer content = new global::java.lang.StringBuffer();
			// The whole file is read into memory, and all the regex searches below run on that
			// text.
			if (!com.daltedor.common.JStreamUtils.copyFromFile(origFile, content))
			{
				return positions;
			}
			try
			{
				int length = content.length();
				int offset = 0;
				java.util.regex.Matcher matcher = boundaryPattern.matcher(global::java.lang.CharSequence.Cast(content));
				// The first boundary= match in the text is taken as the top-level boundary.
				if (!matcher.find())
				{
					return positions;
				}
				string boundary = matcher.group(1);
				offset += matcher.end();
				// Only the 300 characters after the boundary line are searched, so the
				// exported-message header must appear right after it.
				matcher = 
					SPINHeaderPattern.matcher(global::java.lang.CharSequence.Cast(
					                          content.substring(offset, java.lang.Math.min(length, offset + 300))));
				if (!matcher.find())
				{
					return positions;
				}
				offset += matcher.end();
				// Matches a "--boundary" line followed by a multipart/related Content-Type and
				// captures that part's own boundary. The boundary text is put into the regex as
				// is.
				java.util.regex.Pattern relatedPartPattern = 
					global::java.util.regex.Pattern.compile("^--" + boundary + "$\\s*^Content-Type: multipart/related;\\s*" + "boundary=\"?([^=]*=[^\"]+)\"?$", global::java.util.regex.Pattern.CASE_INSENSITIVE | global::java.util.regex.Pattern.MULTILINE);
				// Each search runs on the substring from offset, so matcher positions are
				// relative. Adding offset turns them into positions in the whole text.
				while ((matcher = relatedPartPattern.matcher(global::java.lang.CharSequence.Cast(content.substring(offset)))).find())
				{
					string partBoundary = matcher.group(1);
					// The recorded start is the "--boundary" line that opens the related part, so
					// the removed range includes that delimiter.
					int partStart = offset + matcher.start();
					// offset moves past the related header even if the checks below fail, so the
					// loop goes on with the next related part and never reprocesses this one.
					offset += matcher.end();
					java.util.regex.Pattern partBoundaryPattern = 
						global::java.util.regex.Pattern.compile("^--" + partBoundary + "$", global::java.util.regex.Pattern.MULTILINE);
					if ((matcher = partBoundaryPattern.matcher(global::java.lang.CharSequence.Cast(content.substring(offset)))).find())
					{
						offset += matcher.end();
						// A part counts as exported only if its attribute header appears within
						// 300 characters after the part's first inner boundary.
						if ((matcher = SPINAttHeaderPattern.matcher(global::java.lang.CharSequence.Cast(content.substring(offset, 
							java.lang.Math.min(length, offset + 300))))).find())
						{
							offset += matcher.end();
							// The end is the end of the closing "--partBoundary--" line. The line
							// break after it stays in the copied output.
							if ((matcher = 
								global::java.util.regex.Pattern.compile("^--" + partBoundary + "--$", global::java.util.regex.Pattern.MULTILINE).matcher(global::java.lang.CharSequence.Cast(
								                                                                          content.substring(offset)))).find())
							{
								offset += matcher.end();
								// Pairs are added together. For a part from 1200 to 5400, the
								// vector gains 1200 and then 5400.
								positions.add(java.lang.Integer.valueOf(partStart));
								positions.add(java.lang.Integer.valueOf(offset));
							}
						}
					}
				}
			}
			catch (global::System.Exception ex)
			{
				// The exception is logged, and any pairs found before it are still returned.
				Log.log(global::java.util.logging.Level.SEVERE, global::java.lang.Throwable.instancehelper_getMessage(ex), ex);
			}
			return positions;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 115, 129, 67
		})]
		public static com.daltedor.sharepoint.view.ViewItem getAttachmentsDestination(string serializedLocation, bool isMsg, org.eclipse.swt.widgets.Shell shell)
		{
			// Same lookup without sync metadata output.
			return getAttachmentsDestination(serializedLocation, isMsg, shell, null);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 103, 162, 112, 104, 100, 140
		})]
		public static com.daltedor.sharepoint.view.ViewItem getMailDestination(string serializedLocation, org.eclipse.swt.widgets.Shell shell)
		{
			// Only the text before the first ';' is used. The attachments variant splits on ','
			// instead.
			serializedLocation = global::java.lang.String.instancehelper_split(serializedLocation, ";")[0];
			// Unlike the attachments lookup, an http URL is not tried here. The text is only
			// decoded as base64.
			com.daltedor.sharepoint.sidebar.favorites.IFavorite iFavorite = com.daltedor.sharepoint.sidebar.SiteHelper.fromBase64(serializedLocation);
			if (iFavorite == null)
			{
				// Falls back to the configured default mail path when decoding yields null. That
				// default may also be null, and verifyGetFolder handles that case.
				iFavorite = MailIntegrationConfiguration.getMailIntegrationConfiguration().getDefaultMailPath();
			}
			return verifyGetFolder(iFavorite, MailMessages.InaccessibleMailLocation, shell);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 41, 129, 67, 117, 44, 130, 103
		})]
		public static java.io.File createEMLTempFile(bool isMsg)
		{
			// Java's createTempFile uses ".tmp" when the suffix is null, so attachment temp files
			// end in .tmp.
			global::java.io.File file = (isMsg ? 
			                              global::java.io.File.createTempFile(TMP_MSG_PREFIX, ".eml") : 
			                              global::java.io.File.createTempFile(TMP_ATTCH_PREFIX, null));
			// Every file created here is marked for deletion when the process exits.
			com.daltedor.common.JFileUtil.deleteOnExit(file);
			return file;
		}
		
		/// <summary>
		/// Returns a new temp .eml that starts with the openFromObvaro line and omits the
		/// exported parts. With no parts found, the whole message is copied after that line. On any
		/// failure, the original path is returned, so callers always get a readable message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 69, 162, 136, 99, 131, 104, 141, 
			145, 138, 103, 247, 72, 100, 103, 100, 
			103, 232, 60, 100, 103, 100, 231, 53, 
			135, 99, 114, 201, 100, 103, 100, 103, 
			228, 60, 227, 60
		})]
		public static string removeSPINPartFromEML(string origFile)
		{
			// Positions are found before the output is opened. An empty list makes
			// addRelevantContent copy the whole file.
			java.util.Vector partPositions = getPartPositions(origFile);
			global::java.io.BufferedOutputStream bufferedOutputStream = null;
			global::java.io.RandomAccessFile randomAccessFile = null;
			try
			{
				global::java.io.File file = createEMLTempFile(true);
				bufferedOutputStream = 
					new global::java.io.BufferedOutputStream(new global::java.io.FileOutputStream(file));
				// The marker goes first, encoded with the platform default charset by getBytes.
				bufferedOutputStream.write(global::java.lang.String.instancehelper_getBytes(openFromObvaro));
				// The returned RandomAccessFile is kept so that the finally block can close it.
				randomAccessFile = addRelevantContent(origFile, partPositions, bufferedOutputStream);
				bufferedOutputStream.flush();
				return file.getAbsolutePath();
			}
			catch (global::System.Exception ex)
			{
				Log.warning(global::java.lang.Throwable.instancehelper_getMessage(ex));
				// Logs only the message text and returns the input path. A partly written temp
				// file is left for deletion on exit.
				return origFile;
			}
			finally
			{
				if (bufferedOutputStream != null)
				{
					bufferedOutputStream.close();
				}
				if (randomAccessFile != null)
				{
					randomAccessFile.close();
				}
			}
		}
		
		/// <summary>
		/// Copies origFile to outStream, skipping each [start, end) range from the position pairs.
		/// The pairs must be ascending and must not overlap, because reading is sequential. For
		/// pairs 100,250 and 400,500 in a 600-byte file, it copies 0–99, seeks to 250, copies
		/// 250–399, seeks to 500, then copies 500–599. It returns the still-open file, and the
		/// caller closes it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 61, 162, 141, 103, 104, 131, 132, 
			137, 152, 99, 106, 7, 221, 119, 234, 
			55, 244, 76, 99, 42, 175
		})]
		private static global::java.io.RandomAccessFile addRelevantContent(string origFile, java.util.Vector positions, java.io.OutputStream outStream)
		{
			global::java.io.RandomAccessFile randomAccessFile = new global::java.io.RandomAccessFile(origFile, "r");
			int bufferSize = 8192;
			byte[] buffer = new byte[bufferSize];
			int read = 0;
			int lastEnd = 0;
			for (int i = 0; i < positions.size(); i += 2)
			{
				// remaining is the size of the gap before the next skipped range. When a range
				// starts at or before lastEnd, nothing is copied for it.
				int remaining = ((java.lang.Integer)positions.get(i)).intValue() - lastEnd;
				// Each read is limited to the smaller of the buffer size and remaining, so no read
				// runs past the range start. End of file also stops the loop.
				while (remaining > 0 && (read = randomAccessFile.read(buffer, 0, (bufferSize >= remaining) ? remaining : bufferSize)) >= 0)
				{
					outStream.write(buffer, 0, read);
					remaining -= read;
				}
				lastEnd = ((java.lang.Integer)positions.get(i + 1)).intValue();
				// Seeking to the range end skips the whole removed part without reading it.
				randomAccessFile.seek(lastEnd);
			}
			// After the last pair, everything to the end of the file is copied.
			while ((read = randomAccessFile.read(buffer, 0, bufferSize)) >= 0)
			{
				outStream.write(buffer, 0, read);
			}
			return randomAccessFile;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 121, 130, 117, 122, 104, 131, 105, 
			101, 109, 127, 6, 106, 159, 8, 115, 
			104, 127, 38, 112, 63, 6, 139, 104
		})]
		public static string createHtmlForAttachment(string docUrl, string targetFileName, string targetHtmlDir, string officeOnlineUrl)
		{
			// Takes the current counter value and then increments it, so each call gets its own id
			// for both the .html and .jpg names.
			long index = counter;
			counter = index + 1L;
			string id = new global::java.lang.Long(index).toString();
			string htmlPath = com.daltedor.common.JTextUtil.format("{0}/temp-{1}.html", new object[]
			                                                    {
			                                                    	targetHtmlDir,
			                                                    	id
			                                                    });
			string fileExtension = com.daltedor.common.JFileUtil.getFileExtension(targetFileName);
			string altText = targetFileName;
			global::java.io.InputStream inputStream = 
				com.daltedor.common.JImageUtil.getFiletypeIconStream(fileExtension);
			// Falls back to the generic "file" icon when the extension has no icon of its own.
			if (inputStream == null)
			{
				inputStream = com.daltedor.common.JImageUtil.getFiletypeIconStream("file");
			}
			global::java.io.File iconFile = 
				new global::java.io.File(com.daltedor.common.JTextUtil.format("{0}/temp-{1}.jpg", 
				                                                              new object[]
				                                                              {
				                                                              	targetHtmlDir,
				                                                              	id
				                                                              }));
			// The icon is written next to the HTML file so that the page can reference it by a
			// local file URL.
			com.daltedor.common.JFileUtil.writeAndCloseStreamToFile(iconFile, inputStream);
			string iconUrl = "file:///" + iconFile.getAbsolutePath().Replace('\\', '/');
			global::java.io.OutputStreamWriter outputStreamWriter = 
				new global::java.io.OutputStreamWriter(new global::java.io.FileOutputStream(htmlPath), "UTF-8");
			string imageStyle = "style='vertical-align:middle;display:inline-block;margin-right:2pt'";
			// The extra link is added only when officeOnlineUrl is non-empty. The URL is inserted
			// without HTML encoding.
			string owaLink = !com.daltedor.common.JTextUtil.IsNullOrEmpty(officeOnlineUrl) ? ("(<a href=\"" + officeOnlineUrl + "\">" + SideBarMessages.CopyLink_OpenInOWA + "</a>)") : "";
			// Placeholders: {0} document URL, {1} icon URL, {2} alt text (these three are
			// HTML-encoded), {3} the image style, {4} the optional extra link.
			outputStreamWriter.write(com.daltedor.common.JTextUtil.format("<a href=\"{0}\"><img {3} src=\"{1}\" alt=\"{2}\"/></a>{4}", 
			                                                              new object[]
			                                                              {
			                                                              	com.daltedor.utils.Utils.HtmlEncode(docUrl),
			                                                              	com.daltedor.utils.Utils.HtmlEncode(iconUrl),
			                                                              	com.daltedor.utils.Utils.HtmlEncode(altText),
			                                                              	imageStyle,
			                                                              	owaLink
			                                                              }));
			outputStreamWriter.close();
			return htmlPath;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 65, 67, 159, 1, 112, 127, 
			1, 113, 39, 130, 100, 112, 108, 100, 
			146, 159, 6, 113, 132, 104, 105, 136, 
			103, 105, 170
		})]
		public static com.daltedor.sharepoint.view.ViewItem getAttachmentsDestination(string serializedLocation, bool isMsg, org.eclipse.swt.widgets.Shell shell, java.util.List metadata)
		{
			// Unlike getMailDestination, this method accepts either an http URL or base64 text,
			// and the same string can hold several comma-separated entries.
			Log.fine("serializedLocation: " + serializedLocation);
			// Only the first comma-separated entry is used.
			serializedLocation = global::java.lang.String.instancehelper_split(serializedLocation, ",")[0];
			Log.fine("serializedLocation before comma: " + serializedLocation);
			// An http URL is resolved through the site configuration. Anything else is decoded as
			// a base64 favorite.
			com.daltedor.sharepoint.sidebar.favorites.IFavorite iFavorite = com.daltedor.common.JFileUtil.isHttpUrl(serializedLocation) ? 
				getUrlFavorite(serializedLocation) : com.daltedor.sharepoint.sidebar.SiteHelper.fromBase64(serializedLocation);
			if (iFavorite == null)
			{
				Log.fine("Favorite is null after serialization");
				// Falls back to the configured default attachments path. If that is null too,
				// verifyGetFolder throws ConfigureLocation.
				iFavorite = MailIntegrationConfiguration.getMailIntegrationConfiguration().getDefaultAttachmentsPath();
				if (iFavorite == null)
				{
					Log.fine("Default att path is null");
				}
				else
				{
					Log.fine("Default att path is " + iFavorite.getBreadCrumbs());
				}
			}
			// The error text depends on isMsg: message-location wording when it is true,
			// attachment-location wording otherwise.
			string errorMessage = !isMsg ? MailMessages.InaccessibleAttachmentLocationEmbedded : MailMessages.InaccessibleMessageLocationEmbedded;
			// metadata works as an output list. It is replaced by [name, value] only when both
			// sync fields are set, and otherwise left unchanged.
			if (metadata != null && iFavorite != null)
			{
				string syncMetadataFieldName = iFavorite.getSyncMetadataFieldName();
				string syncMetadataFieldValue = iFavorite.getSyncMetadataFieldValue();
				if (syncMetadataFieldName != null && syncMetadataFieldValue != null)
				{
					metadata.clear();
					metadata.add(syncMetadataFieldName);
					metadata.add(syncMetadataFieldValue);
				}
			}
			return verifyGetFolder(iFavorite, errorMessage, shell);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 87, 98, 104, 134, 163, 231, 69, 
			99, 149, 104, 144, 111, 227, 58, 236, 
			73, 226, 52, 255, 1, 79, 131, 151
		})]
		public static string getOriginalSubject(string subject)
		{
			// The prefix list is loaded lazily on the first call.
			if (MailPrefixes == null)
			{
				initMailPrefixes();
			}
			string result = subject;
			try
			{
				if (result != null)
				{
					bool removed;
					// Passes repeat until one full pass removes nothing. With RE: and FW:, "Re:
					// FW: re:Budget" loses RE: and FW: in the first pass, re: in the second, and
					// the third pass ends the loop with "Budget".
					do
					{
						removed = false;
						string[] mailPrefixes = MailPrefixes;
						int count = mailPrefixes.Length;
						for (int i = 0; i < count; i++)
						{
							string prefix = mailPrefixes[i];
							// The subject is trimmed before every prefix check, so spaces left by
							// a removal never block the next match.
							result = global::java.lang.String.instancehelper_trim(result);
							// The comparison is case-insensitive because the subject is
							// upper-cased and the prefixes were upper-cased when loaded. The
							// original casing is kept in result.
							if (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toUpperCase(result), prefix))
							{
								result = global::java.lang.String.instancehelper_substring(result, global::java.lang.String.instancehelper_length(prefix));
								removed = true;
							}
						}
					}
					while (removed);
				}
			}
			catch (global::System.Exception ex)
			{
				// The error is logged, and whatever has been stripped so far is returned.
				Log.log(global::java.util.logging.Level.SEVERE, "Failed creating the Original Subject", ex);
			}
			// The stripped result goes through valOrDefault, with MailMessages.SubjectNoSubject as
			// the fallback value.
			return com.daltedor.common.JTextUtil.valOrDefault(result, MailMessages.SubjectNoSubject);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 79, 130, 104, 136, 113, 159, 2, 
			147, 99, 131, 104, 104, 173, 99, 44, 
			244, 69, 100, 103, 100, 152, 130, 228, 
			57, 100, 103, 100, 152, 162
		})]
		public static void sendLogToFolder(string targetPath, string logFilePath)
		{
			global::java.io.File logFile = new global::java.io.File(logFilePath);
			global::java.io.File targetFile = new global::java.io.File(targetPath);
			// The target must be an existing directory. Otherwise an IOException naming the path
			// is thrown and nothing is copied.
			if (!targetFile.exists() || !targetFile.isDirectory())
			{
				string message = "path doesn't exist (check configured folder): " + targetPath;
				throw new global::java.io.IOException(message);
			}
			// The copy keeps the log file's name. An existing file with that name is overwritten,
			// because FileOutputStream truncates it.
			targetFile = new global::java.io.File(targetFile, logFile.getName());
			global::java.io.FileInputStream fileInputStream = null;
			global::java.io.FileOutputStream fileOutputStream = null;
			try
			{
				fileInputStream = new global::java.io.FileInputStream(logFile);
				fileOutputStream = new global::java.io.FileOutputStream(targetFile);
				byte[] buffer = new byte[4096];
				int read;
				// Copies in 4096-byte chunks until read returns -1.
				while ((read = fileInputStream.read(buffer)) != -1)
				{
					fileOutputStream.write(buffer, 0, read);
				}
			}
			finally
			{
				// IOExceptions from closing are swallowed. Errors while opening or copying still
				// reach the caller.
				try
				{
					if (fileInputStream != null)
					{
						fileInputStream.close();
					}
					if (fileOutputStream != null)
					{
						fileOutputStream.close();
					}
				}
				catch (global::java.io.IOException)
				{
				}
			}
		}
	}
}
