/*
 * Save-attachments invoker used for rules: it tags every conversion as a rule upload and, unless
 * built for threaded use, creates a mail converter and runs it directly instead of going through
 * the base conversion.
 */
using System;
using Daltedor.Utils;
using log4net;
using System.Reflection;

namespace Daltedor.Harmony.AddIn.Conversion
{
    internal class RuleSaveAttachmentsInvoker : InspectorSaveAttachmentsInvoker
    {
        private readonly bool _inThread;

        public RuleSaveAttachmentsInvoker(InspectorInterceptor interceptor,
                                          bool inThread)
            : base(interceptor, null)
        {
            _inThread = inThread;
        }

        public override void Convert(IUploadable[] uploadables)
        {
            Type = UploadableType.Rule;
            // Only the threaded case defers to the base implementation; otherwise OnStart is
            // raised before the converter runs.
            if (_inThread)
                base.Convert(uploadables);
            else
            {
                Log.Debug("Converting on the current thread");
                var converter = MailConverter.CreateConverter(CurrentItem, Session, ReplaceWithLinks, uploadables, Invoker, false);
                OnStart();
                Convert(converter);
            }
        }

        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
