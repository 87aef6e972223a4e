using System;
using System.Buffers.Binary;
using System.IO;
using Example;
using PickupRenderer;
using UnityEngine;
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

        [Fact]
        public void OneCounterStepLabelsResizesAndExportsTheIcon()
        {
            var file = Path.Combine(RenderPickupIcon.exportDirectory.FullName, "texIconPickupHoof.png");
            RenderPickupIcon.exportDirectory.Create();
            File.Delete(file);
            Host.RunConsoleLine("render_pickup hoof");
            Host.counter.IncrementValue(1);
            Assert.Equal("2048\nx\n2048", Host.label.text);
            PlayerLoop.RunFrame();
            Host.icon.Export();
            var png = File.ReadAllBytes(file);
            Assert.Equal(2048, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
            Assert.Equal(2048, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        }
    }
}
