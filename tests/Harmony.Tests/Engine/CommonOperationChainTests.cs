using System.Collections.Generic;
using com.daltedor.common;
using Xunit;

namespace Harmony.Tests.Engine
{
    // OperationBase: the sidebar's operations choose their follow-up (mostly a refresh) from how the step ended.
    public class CommonOperationChainTests
    {
        private sealed class Step : OperationBase
        {
            private readonly System.Action<Step> _body;
            private readonly Step _next;
            private readonly List<string> _trace;
            internal bool RefuseToStart;

            internal Step(string name, List<string> trace, System.Action<Step> body, Step next = null) : base(name)
            {
                _trace = trace;
                _body = body;
                _next = next;
            }

            internal void markError() => setErrorOccurred();

            protected internal override void run() => _body(this);

            protected internal override void onError(System.Exception e) => _trace.Add(getName() + ":error " + e.Message);

            protected internal override bool onStart() => RefuseToStart ? throw new System.InvalidOperationException("no target") : base.onStart();

            protected internal override OperationBase onGetNextOperation()
            {
                _trace.Add(getName() + ":next success=" + isSuccess() + " error=" + hasErrorOccurred());
                return _next;
            }

            protected internal override void onChainFinally() => _trace.Add(getName() + ":chainFinally");
        }

        [Fact]
        public void AFailedStepStillChoosesItsFollowUpAndEveryStepIsToldWhenTheChainEnds()
        {
            var trace = new List<string>();
            var refresh = new Step("refresh", trace, s => trace.Add("refresh:run"));
            var upload = new Step("upload", trace, s => throw new java.io.IOException("denied"), refresh);

            Assert.True(upload.start(OperationBase.ExecuteMode.Sync));

            Assert.Equal(new[] { "upload:error denied", "upload:next success=False error=True", "refresh:run", "refresh:next success=True error=False", "upload:chainFinally", "refresh:chainFinally" }, trace);
        }

        // A follow-up step whose start throws fails like a step whose run throws: its error handling runs (so the
        // command that started the chain is answered) and the chain still ends for every step.
        [Fact]
        public void AFollowUpThatFailsToStartGetsItsErrorHandlingAndTheChainStillEnds()
        {
            var trace = new List<string>();
            var upload = new Step("upload", trace, s => trace.Add("upload:run")) { RefuseToStart = true };
            var save = new Step("save", trace, s => trace.Add("save:run"), upload);

            save.start(OperationBase.ExecuteMode.Sync);

            Assert.Equal(new[] { "save:run", "save:next success=True error=False", "upload:error no target", "save:chainFinally" }, trace);
            Assert.True(upload.hasErrorOccurred());
        }

        [Fact]
        public void AnItemErrorMarkedDuringRunMakesTheStepUnsuccessful()
        {
            var trace = new List<string>();
            var step = new Step("delete", trace, s => s.markError());

            step.start(OperationBase.ExecuteMode.Sync);

            Assert.False(step.isSuccess());
            Assert.True(step.hasErrorOccurred());
            Assert.False(step.isCanceled());
        }
    }
}
