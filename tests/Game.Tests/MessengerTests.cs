/*
 * Checks that Messenger delivers a broadcast by event name to every listener, in the order they
 * were added, and that a removed listener hears nothing more. The finally removes the remaining
 * listener so the global registry stays clean for other tests.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class MessengerTests
    {
        [Fact]
        public void BroadcastWithArgumentsReachesListenersAndARemovedOneNoMore()
        {
            var got = new List<string>();
            Callback<int, string> first = (n, s) => got.Add("first " + n + s);
            Callback<int, string> second = (n, s) => got.Add("second " + n + s);
            Messenger.AddListener("MessengerTests.Event", first);
            Messenger.AddListener("MessengerTests.Event", second);
            try
            {
                Messenger.Broadcast("MessengerTests.Event", 1, "a");
                Messenger.RemoveListener("MessengerTests.Event", first);
                Messenger.Broadcast("MessengerTests.Event", 2, "b");
                // An event with no listeners is broadcast without effect.
                Messenger.Broadcast("MessengerTests.Other", 3, "c");
            }
            finally
            {
                Messenger.RemoveListener("MessengerTests.Event", second);
            }
            Assert.Equal(new[] { "first 1a", "second 1a", "second 2b" }, got);
        }
    }
}
