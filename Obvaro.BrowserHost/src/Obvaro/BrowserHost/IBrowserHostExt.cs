/*
 * Lets a caller fail a promise with an exception, sending its message and type name.
 */
using System;
using Daltedor.Native;

namespace Obvaro.BrowserHost {

	public static class IBrowserHostExt {
		public static void FailPromise(this IBrowserHost that, string promiseId, Exception ex) {
			that.FailPromise(promiseId, ex.Message, ex.GetType().Name);
		}
	}

}
