using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;
using ColladaReader;

namespace ReadContent
{
    /// <summary>
    /// Loads one content file (path without ".xnb") through a ContentManager and prints what the
    /// SkinnedModel or ColladaReader readers made of it.
    /// </summary>
    static class Program
    {
        // The content manager asks for a graphics service; these readers need no device.
        class NoGraphics : IGraphicsDeviceService
        {
            /// <summary>
            /// A null device serves only assets that create no graphics resources; a texture or
            /// model reader would need a real one.
            /// </summary>
            public GraphicsDevice GraphicsDevice { get { return null; } }
            /// <summary>
            /// Handlers are dropped, since no device ever exists to raise these events.
            /// </summary>
            public event EventHandler<EventArgs> DeviceCreated { add { } remove { } }
            public event EventHandler<EventArgs> DeviceDisposing { add { } remove { } }
            public event EventHandler<EventArgs> DeviceReset { add { } remove { } }
            public event EventHandler<EventArgs> DeviceResetting { add { } remove { } }
        }

        static void Main(string[] args)
        {
            GameServiceContainer services = new GameServiceContainer();
            services.AddService(typeof(IGraphicsDeviceService), new NoGraphics());
            // The content root is the folder of the given file, so Load takes only the bare name.
            // The name is given without ".xnb". With no argument, args[0] throws before anything
            // loads.
            ContentManager content = new ContentManager(services, Path.GetDirectoryName(Path.GetFullPath(args[0])));
            // Loading as object accepts whatever type the reader returns; the type tests below
            // sort it out.
            object asset = content.Load<object>(Path.GetFileName(args[0]));

            if (asset is AnimationClip clip)
            {
                Console.WriteLine("AnimationClip: " + clip.Duration + ", " + clip.Keyframes.Count + " keyframes");
            }
            else if (asset is SkinningData skin)
            {
                Console.WriteLine("SkinningData: " + skin.AnimationClips.Count + " clips, " + skin.BindPose.Count + " bones");
            }
            else if (asset is AvatarColladaAnimation animation)
            {
                Console.WriteLine("AvatarColladaAnimation: " + animation.FrameCount + " frames, " + animation.Frames.Length + " bones");
            }
            else
            {
                Console.WriteLine(asset.GetType().Name);
            }
        }
    }
}
