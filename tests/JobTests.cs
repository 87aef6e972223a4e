using System;
using System.IO;
using Example;
using Xunit;

namespace Tests
{
    // One class, so that the tests, which share the game's static state, never run in parallel;
    // each starts the game afresh with its log captured.
    public class JobTests
    {
        private readonly StringWriter log = new StringWriter();

        public JobTests()
        {
            Console.SetOut(log);
            Host.Start();
        }

        [Fact]
        public void ThePluginLoads()
        {
            Assert.NotNull(PickupRenderer.PickupRenderer.instance);
            Assert.Contains("Pickup Icon Renderer Loaded.", log.ToString());
        }
    }
}
