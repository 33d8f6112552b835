/*
 * Logger contract with named child loggers, per-level enabled checks, and message writing with an
 * optional exception.
 */
using System;
namespace com.daltedor.utils.log
{
	public interface ILogger{
		ILogger getLogger(String name);
		bool IsEnabled(LogEnum level);
		void Info(LogEnum level,String msg,Exception ex);
	}
}
