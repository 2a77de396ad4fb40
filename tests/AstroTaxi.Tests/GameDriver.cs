using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AstroTaxi.Tests
{
    /// <summary>
    /// Runs Game1 as the program does, in a real window, with a script of steps run once a frame
    /// after the game's own Update. Input comes from a virtual pad and key events pushed into the
    /// SDL library that MonoGame loaded.
    /// </summary>
    class GameDriver : Game1
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr JoystickOpen(int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualAxis(IntPtr joystick, int axis, short value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int PushEvent(byte[] sdlEvent);

        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6, Up = 11, Down = 12, Left = 13, Right = 14;
        public const int Enter = 13, Escape = 27, Backspace = 8, LeftShift = 0x400000E1, DownKey = 0x40000051;

        static IntPtr sdl;
        static AttachVirtual attachVirtual;
        static JoystickOpen joystickOpen;
        static SetVirtualButton setVirtualButton;
        static SetVirtualAxis setVirtualAxis;
        static PushEvent pushEvent;

        // Games are never disposed or finalized: MonoGame's audio does not start a second time
        // after a shutdown in the same process, and finalizers must not touch the windows.
        static readonly List<GameDriver> games = new List<GameDriver>();

        readonly List<Func<bool>> steps = new List<Func<bool>>();
        // The pads stay attached for the whole test run, and MonoGame keeps their player indexes.
        static readonly List<IntPtr> pads = new List<IntPtr>();
        int step;
        int maxFrames;
        public int Frame;

        /// <summary>
        /// Starts each run with a fresh save folder (or the given one) and the trial.
        /// </summary>
        public GameDriver(int maxFrames, string saveFolder = null)
        {
            this.maxFrames = maxFrames;
            games.Add(this);
            SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("XNA_STORAGE_ROOT", SaveFolder);
            Guide.SimulateTrialMode = true;
        }

        public string SaveFolder { get; private set; }

        public T Field<T>(string name)
        {
            return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public Menu Menu { get { return Field<Menu>("menu"); } }
        public Level Level { get { return Field<Level>("level"); } }
        public Multiplayer_Level Duel { get { return Field<Multiplayer_Level>("multiplayerLevel"); } }
        public Settings Settings { get { return Field<Settings>("settings"); } }

        /// <summary>
        /// Runs the game until the script is done or maxFrames have passed; true when done.
        /// </summary>
        public bool RunScript()
        {
            Run();
            return step == steps.Count;
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Frame++;
            if (step < steps.Count && steps[step]())
            {
                step++;
            }
            if (step == steps.Count || Frame > maxFrames)
            {
                Exit();
            }
        }

        public GameDriver Do(Action action)
        {
            steps.Add(() => { action(); return true; });
            return this;
        }

        public GameDriver Until(Func<bool> condition)
        {
            steps.Add(condition);
            return this;
        }

        public GameDriver Wait(int frames)
        {
            int start = -1;
            steps.Add(() =>
            {
                if (start < 0)
                {
                    start = Frame;
                }
                return Frame - start >= frames;
            });
            return this;
        }

        /// <summary>
        /// Attaches virtual game controllers, the first as player one, and releases all their
        /// buttons and sticks.
        /// </summary>
        public GameDriver AttachPads(int count = 1)
        {
            Do(() =>
            {
                LoadSdl();
                while (pads.Count < count)
                {
                    pads.Add(joystickOpen(attachVirtual(1, 6, 15, 0)));
                }
                foreach (IntPtr pad in pads)
                {
                    for (int button = 0; button < 15; button++)
                    {
                        setVirtualButton(pad, button, 0);
                    }
                    // Sticks rest at the middle, triggers (axes 4 and 5) at the lowest value.
                    for (int axis = 0; axis < 6; axis++)
                    {
                        setVirtualAxis(pad, axis, axis < 4 ? (short)0 : short.MinValue);
                    }
                }
            });
            return Wait(15);
        }

        public GameDriver Button(int button, bool down, int pad = 0)
        {
            return Do(() => SetButton(button, down, pad));
        }

        public void SetButton(int button, bool down, int pad = 0)
        {
            setVirtualButton(pads[pad], button, (byte)(down ? 1 : 0));
        }

        public void SetAxis(int axis, float value, int pad = 0)
        {
            setVirtualAxis(pads[pad], axis, (short)(value * 32767));
        }

        /// <summary>
        /// Presses and releases a button, then waits out the menu's 150 ms debounce.
        /// </summary>
        public GameDriver Press(int button, int pad = 0)
        {
            return Button(button, true, pad).Wait(3).Button(button, false, pad).Wait(12);
        }

        public GameDriver Key(int keycode, bool down)
        {
            return Do(() =>
            {
                byte[] sdlEvent = new byte[56];
                BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(sdlEvent, 0);
                sdlEvent[12] = (byte)(down ? 1 : 0);
                BitConverter.GetBytes(keycode).CopyTo(sdlEvent, 20);
                pushEvent(sdlEvent);
            });
        }

        public GameDriver Type(params int[] keycodes)
        {
            foreach (int keycode in keycodes)
            {
                Key(keycode, true).Wait(3).Key(keycode, false).Wait(3);
            }
            return this;
        }

        static void LoadSdl()
        {
            if (sdl != IntPtr.Zero)
            {
                return;
            }
            string bundled = Path.Combine(AppContext.BaseDirectory, "runtimes", "linux-x64", "native", "libSDL2-2.0.so.0");
            if (!NativeLibrary.TryLoad(bundled, out sdl))
            {
                sdl = NativeLibrary.Load("libSDL2-2.0.so.0");
            }
            attachVirtual = Marshal.GetDelegateForFunctionPointer<AttachVirtual>(NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual"));
            joystickOpen = Marshal.GetDelegateForFunctionPointer<JoystickOpen>(NativeLibrary.GetExport(sdl, "SDL_JoystickOpen"));
            setVirtualButton = Marshal.GetDelegateForFunctionPointer<SetVirtualButton>(NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton"));
            setVirtualAxis = Marshal.GetDelegateForFunctionPointer<SetVirtualAxis>(NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis"));
            pushEvent = Marshal.GetDelegateForFunctionPointer<PushEvent>(NativeLibrary.GetExport(sdl, "SDL_PushEvent"));
        }
    }
}
