using System;
using System.ComponentModel;
using Daltedor.Harmony;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The typed events every add-in object (the add-in, its windows, their sidebars) raises
    /// through its EventsDispatcher.
    /// </summary>
    public class HarmonyEventsTests
    {
        private class Window : IEventsProvider
        {
            public EventsDispatcher Events { get; } = new EventsDispatcher();
        }

        [Fact]
        public void HandlersGetOnlyTheirOwnArgsType_AndOneListenerVetoesClosing()
        {
            var window = new Window();
            object sender = null;
            var closing = 0;
            var cancels = 0;
            EventHandler<CloseArgs> veto = (s, e) => { sender = s; closing++; e.Cancel = true; };
            window.AddHandler(veto);
            window.AddHandler<CancelEventArgs>((s, e) => cancels++);

            var args = new CloseArgs();
            window.FireEvent(args);

            Assert.True(args.Cancel);
            Assert.Same(window, sender);
            Assert.Equal(1, closing);
            Assert.Equal(0, cancels);

            window.RemoveHandler(veto);
            args = new CloseArgs();
            window.FireEvent(args);
            Assert.False(args.Cancel);
            Assert.Equal(1, closing);

            window.FireEvent(new CancelEventArgs());
            Assert.Equal(1, cancels);
        }
    }
}
