/*
 * Wraps a Windows shell icon overlay handler that is created as a COM object from a class GUID and
 * queried for IShellIconOverlayIdentifier. It decides for each path whether the overlay applies
 * and supplies its image. Membership answers are cached per path, and the whole cache is cleared
 * once more than CacheDuration milliseconds have passed since the last clear. If the COM object
 * cannot be created, no identifier is set and getImage returns null.
 */
using System.Collections.Generic;
using org.eclipse.jface.viewers;
using org.eclipse.swt.graphics;
using com.daltedor.common;
using com.daltedor.common.shell;
using com.daltedor.sharepoint.sidebar;
using org.eclipse.core.runtime;
using org.eclipse.swt.@internal.ole.win32;
using System;

namespace com.daltedor.sharepoint.view
{
	public class OverlayDecorator
	{
		private static GUID IID_IShellIconOverlayIdentifier;
		
		public const long CacheDuration = 1000L;
		protected internal Image _image;
		protected internal bool _hasImage;
		internal IShellIconOverlayIdentifier _shellIconOverlayIdentifier;
		private long _lastCacheClear;
		
		private Dictionary<string, bool> _applyOverlayCahce;
		
		private bool ifValid()
		{
			if (_shellIconOverlayIdentifier != null)
				return true;
			else
				return false;
		}
		
		private bool ifApplyOverlay(string fullUrl)
		{
			if (!ifValid())
			{
				return false;
			}

			// _lastCacheClear starts at 0, so the first call clears the empty cache and stamps the
			// time; for example, with a clear at 5000 ms, a call at 5800 reads the cache and a
			// call at 6001 clears it.
			if (java.lang.System.currentTimeMillis() > _lastCacheClear + CacheDuration)
			{
				_applyOverlayCahce.Clear();
				_lastCacheClear = java.lang.System.currentTimeMillis();
			}
			bool result;

			if (!_applyOverlayCahce.TryGetValue(fullUrl, out result))
			{
				// Both true and false answers are stored, so the handler is asked at most once per
				// path between clears.
				_applyOverlayCahce[fullUrl] = result = _shellIconOverlayIdentifier.IsMemberOf(fullUrl);
			}
			return result;
		}

		
		protected internal virtual Image createOverlayImage(string fullUrl)
		{
			_image = _shellIconOverlayIdentifier.createOverlayImage(fullUrl);
			_hasImage = true;
			return _image;
		}
		
		
		static OverlayDecorator()
		{
			IID_IShellIconOverlayIdentifier = COMUtils.IIDFromString("{0c6c4200-c589-11d0-999a-00c04fd655e1}");
		}
		
		public OverlayDecorator(GUID guid)
		{
			_applyOverlayCahce = new System.Collections.Generic.Dictionary<string, bool>();
            
            long idispatch = COMUtils.createCOMObject(guid);
			// A zero pointer means creation failed, and the identifier stays null.
			if (0L == idispatch)
			{
				return;
			}
			long iconOverlayIdentifierCopy = COMUtils.queryInterface(IID_IShellIconOverlayIdentifier, idispatch);
			{
				_shellIconOverlayIdentifier = new IShellIconOverlayIdentifier(iconOverlayIdentifierCopy);
			}
		}
		
		public virtual Image getImage(string fullUrl)
		{
			// Slashes become backslashes, so "/" and "\" forms of one path share a cache entry and
			// reach the handler in Windows form.
			fullUrl = fullUrl.Replace("/", "\\");
			if (!ifApplyOverlay(fullUrl))
			{
				return null;
			}
			// The image is created on the first match and reused for every later path.
			return !_hasImage?createOverlayImage(fullUrl):_image;
		}
	}
}
