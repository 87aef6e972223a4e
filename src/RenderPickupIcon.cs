/*
 * Renders camera3D into an offscreen texture, copies each finished frame into a readable Texture2D
 * shown on the attached RawImage, and saves that texture as a PNG. Awake hooks the global
 * post-render callback, Resize rebuilds both textures at a power-of-two size, Export writes
 * whichever frame was last copied, and OnDestroy unhooks the callback.
 */
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PickupRenderer
{
    [RequireComponent(typeof(RawImage))]
    public class RenderPickupIcon : MonoBehaviour
    {
        public Camera camera3D;
        static internal DirectoryInfo exportDirectory = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Rendered Icons"));

        private int imageSize = 1024;
        private Texture2D result;
        private RawImage image;
        private RenderTexture renderTexture;
        /// <summary>
        /// Built anew on each read so it always uses the current imageSize.
        /// </summary>
        private RenderTextureDescriptor descriptor
        {
            get => new RenderTextureDescriptor(imageSize, imageSize)
            {
                autoGenerateMips = true,
                useMipMap = true,
                sRGB = true,
                depthBufferBits = 24,
                colorFormat = RenderTextureFormat.ARGB32,
                msaaSamples = 8
            };
        }

        public void Awake()
        {
            image = GetComponent<RawImage>();
            result = new Texture2D(imageSize, imageSize, TextureFormat.RGBA32, true);
            renderTexture = new RenderTexture(descriptor);
            camera3D.targetTexture = renderTexture;
            camera3D.forceIntoRenderTexture = true;

            Camera.onPostRender += Render;
        }

        private void Render(Camera camera)
        {
            // onPostRender fires for every camera, so frames from other cameras are ignored.
            if (camera != camera3D || !enabled) return;

            RenderTexture.active = renderTexture;
            result.ReadPixels(new Rect(0, 0, imageSize, imageSize), 0, 0);
            result.Apply();
            image.texture = result;
            RenderTexture.active = null;
            // Releasing frees the GPU copy; Unity recreates it when the camera next renders into
            // it.
            renderTexture.Release();
        }

        public void Resize(float power)
        {
            // Power 10 gives 1024; imageSize must change first because the descriptor reads it.
            imageSize = (int)Mathf.Pow(2, power);

            RenderTexture.active = renderTexture;
            GL.Clear(true, true, Color.black);
            DestroyImmediate(renderTexture);

            renderTexture = new RenderTexture(descriptor);
            camera3D.targetTexture = renderTexture;
            result.Resize(imageSize, imageSize);

            RenderTexture.active = null;
        }

        public void Export()
        {
            if (!exportDirectory.Exists) exportDirectory.Create();

            var bytes = result.EncodeToPNG();
            // Keeps the original case, unlike the command's lookup, so "ItemIndex.Foo" is saved as
            // texIconPickupFoo.png.
            var filename = PickupObject.pickupDef.internalName.Substring(PickupObject.pickupDef.internalName.IndexOf(".") + 1);
            File.WriteAllBytes(Path.Combine(exportDirectory.ToString(), "texIconPickup" + filename + ".png"), bytes);
        }

        private void OnDestroy()
        {
            Camera.onPostRender -= Render;
        }
    }
}
