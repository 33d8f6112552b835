using System;

namespace Obvaro.BrowserHost {

	/// <summary>
	/// What a plugin may do with the hosting window: talk to the sidebar, call page script and
	/// answer the page's promises.
	/// </summary>
	public interface IBrowserHost {
		object ObjectForScripting { get; set; }
		void SendCommand(string commandName, params string[] commandArgs);
		void SendPromiseCommand(string promiseId, string commandName, params string[] commandArgs);
		void InvokeScript(Action<string> callback, string name, params string[] parameters);
		void ResolvePromise(string promiseId, string res);
		void FailPromise(string promiseId, string message, string exName);
		void RunPromise(string promiseId, Func<string> func);
	}

}
