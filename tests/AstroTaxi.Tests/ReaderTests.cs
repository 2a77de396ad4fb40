/*
 * Builds content files by hand in a per-test temp folder and loads them through a ContentManager
 * whose only service reports no graphics device. The files check the SkinnedModel readers for
 * AnimationClip and SkinningData and ColladaReader's avatar animation reader. WriteXnb writes the
 * header and the list of reader names. Each test's body then writes the values in the order the
 * readers read them, prefixing objects with a 1-based id into that list. Write7Bit and WriteMatrix
 * produce the encodings the readers expect for counts, ids and matrices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ColladaReader;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;
using Xunit;

namespace AstroTaxi.Tests
{
    /// <summary>
    /// Writes content files in the XNB layout and loads them through a ContentManager, which picks
    /// the readers by the names stored in the file.
    /// </summary>
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// Content loading asks the services for an IGraphicsDeviceService; this one returns a null
        /// device and ignores all event subscriptions, which is enough for readers that create no
        /// graphics resources.
        /// </summary>
        class NoGraphics : IGraphicsDeviceService
        {
            public GraphicsDevice GraphicsDevice { get { return null; } }
            public event EventHandler<EventArgs> DeviceCreated { add { } remove { } }
            public event EventHandler<EventArgs> DeviceDisposing { add { } remove { } }
            public event EventHandler<EventArgs> DeviceReset { add { } remove { } }
            public event EventHandler<EventArgs> DeviceResetting { add { } remove { } }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, which
        /// Dispose deletes with its contents.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory().FullName;
        readonly ContentManager content;

        public ReaderTests()
        {
            GameServiceContainer services = new GameServiceContainer();
            services.AddService(typeof(IGraphicsDeviceService), new NoGraphics());
            content = new ContentManager(services, folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a non-negative int seven bits at a time, low bits first, with the high bit set on
        /// every byte but the last. For example, 300 is written as 0xAC then 0x02.
        /// </summary>
        static void Write7Bit(BinaryWriter w, int value)
        {
            while (value >= 0x80)
            {
                w.Write((byte)(value | 0x80));
                value >>= 7;
            }
            w.Write((byte)value);
        }

        static void WriteMatrix(BinaryWriter w, Matrix m)
        {
            // Writes the 16 floats row by row, from M11 to M44, the order MatrixReader reads them
            // back.
            foreach (float f in new[] { m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44 })
            {
                w.Write(f);
            }
        }

        /// <summary>
        /// Writes an XNB file with the given reader names; the body writes the primary object,
        /// starting with the 1-based id of its reader.
        /// </summary>
        void WriteXnb(string name, string[] readers, Action<BinaryWriter> body)
        {
            MemoryStream data = new MemoryStream();
            BinaryWriter w = new BinaryWriter(data, Encoding.UTF8);
            // The data part holds the reader count, each reader's length-prefixed name with an int
            // version of 0, a shared resource count of 0, and then the body.
            Write7Bit(w, readers.Length);
            foreach (string reader in readers)
            {
                w.Write(reader);
                w.Write(0);
            }
            Write7Bit(w, 0);
            body(w);
            w.Flush();
            using (BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(folder, name + ".xnb"))))
            {
                file.Write(Encoding.ASCII.GetBytes("XNBd"));
                // Version 5 with flag byte 0, so the data is not compressed. The size counts the
                // 10 header bytes (4 + 1 + 1 + 4) plus the data, so 200 bytes of data give 210.
                file.Write((byte)5);
                file.Write((byte)0);
                file.Write((int)(10 + data.Length));
                file.Write(data.ToArray());
            }
        }

        /// <summary>
        /// Six readers, with ids 1 to 6 in this order.
        /// </summary>
        const string ClipReaders = "SkinnedModel.AnimationClipReader, SkinnedModel|Microsoft.Xna.Framework.Content.TimeSpanReader|Microsoft.Xna.Framework.Content.ListReader`1[[SkinnedModel.Keyframe, SkinnedModel]]|SkinnedModel.KeyframeReader, SkinnedModel|Microsoft.Xna.Framework.Content.Int32Reader|Microsoft.Xna.Framework.Content.MatrixReader";

        // Reader ids are 1-based positions in ClipReaders (and the list that extends it).
        static void WriteClip(BinaryWriter w, long durationTicks, Matrix transform)
        {
            // Writes the duration with id 2 (TimeSpan), then a keyframe list (id 3) of one
            // element. That keyframe (id 4) holds bone 7 as an int (id 5), a time of 1 s (id 2)
            // and the matrix (id 6).
            Write7Bit(w, 2);
            w.Write(durationTicks);
            Write7Bit(w, 3);
            w.Write(1);
            Write7Bit(w, 4);
            Write7Bit(w, 5);
            w.Write(7);
            Write7Bit(w, 2);
            w.Write(TimeSpan.FromSeconds(1).Ticks);
            Write7Bit(w, 6);
            WriteMatrix(w, transform);
        }

        [Fact]
        public void AnimationClipLoadsWithItsKeyframes()
        {
            Matrix transform = Matrix.CreateTranslation(1, 2, 3);
            WriteXnb("clip", ClipReaders.Split('|'), w =>
            {
                // Id 1 marks the primary object as an AnimationClip; WriteClip writes its fields.
                Write7Bit(w, 1);
                WriteClip(w, TimeSpan.FromSeconds(2).Ticks, transform);
            });

            AnimationClip clip = content.Load<AnimationClip>("clip");

            Assert.Equal(TimeSpan.FromSeconds(2), clip.Duration);
            Keyframe keyframe = Assert.Single(clip.Keyframes);
            Assert.Equal(7, keyframe.Bone);
            Assert.Equal(TimeSpan.FromSeconds(1), keyframe.Time);
            Assert.Equal(transform, keyframe.Transform);
        }

        [Fact]
        public void SkinningDataLoadsClipsPosesAndHierarchy()
        {
            // 1 SkinningData, 2 AnimationClip, 3 TimeSpan, 4 List<Keyframe>, 5 Keyframe, 6 int,
            // 7 Matrix, 8 Dictionary, 9 string, 10 List<Matrix>, 11 List<int>
            List<string> readers = new List<string> { "SkinnedModel.SkinningDataReader, SkinnedModel" };
            // The clip readers follow at ids 2 to 7, shifted by one from their ids in ClipReaders.
            readers.AddRange(ClipReaders.Split('|'));
            readers.AddRange(new[] {
                "Microsoft.Xna.Framework.Content.DictionaryReader`2[[System.String],[SkinnedModel.AnimationClip, SkinnedModel]]",
                "Microsoft.Xna.Framework.Content.StringReader",
                "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Matrix]]",
                "Microsoft.Xna.Framework.Content.ListReader`1[[System.Int32]]" });
            Matrix bind = Matrix.CreateScale(2);
            WriteXnb("skin", readers.ToArray(), w =>
            {
                // A SkinningData (id 1) holds a dictionary (id 8) of one entry. The key is the
                // string "Celebrate" (id 9). The value is a clip (id 2) of 3 s (id 3) with an
                // empty keyframe list (id 4).
                Write7Bit(w, 1);
                Write7Bit(w, 8);
                w.Write(1);
                Write7Bit(w, 9);
                w.Write("Celebrate");
                Write7Bit(w, 2);
                Write7Bit(w, 3);
                w.Write(TimeSpan.FromSeconds(3).Ticks);
                Write7Bit(w, 4);
                w.Write(0);
                // Two matrix lists (id 10) of one matrix each, the bind pose and its inverse,
                // followed by an int list (id 11) holding -1 and 0. In these lists the elements
                // are written without ids of their own.
                Write7Bit(w, 10);
                w.Write(1);
                WriteMatrix(w, bind);
                Write7Bit(w, 10);
                w.Write(1);
                WriteMatrix(w, Matrix.Invert(bind));
                Write7Bit(w, 11);
                w.Write(2);
                w.Write(-1);
                w.Write(0);
            });

            SkinningData skin = content.Load<SkinningData>("skin");

            Assert.Equal(TimeSpan.FromSeconds(3), skin.AnimationClips["Celebrate"].Duration);
            Assert.Equal(bind, Assert.Single(skin.BindPose));
            Assert.Equal(Matrix.Invert(bind), Assert.Single(skin.InverseBindPose));
            Assert.Equal(new[] { -1, 0 }, skin.SkeletonHierarchy);
        }

        void WriteAvatarAnimation(string name, int frames, int countField, Func<int, int> storedFrames, Matrix matrix)
        {
            // Writes the frame count and the count field. When the count field is positive, it
            // also writes, for every bone, how many matrices follow and then those matrices. With
            // a count field of zero or less, no bone data follows.
            WriteXnb(name, new[] { "ColladaReader.AvatarAnimationReader, ColladaReader" }, w =>
            {
                Write7Bit(w, 1);
                w.Write(frames);
                w.Write(countField);
                if (countField <= 0)
                {
                    return;
                }
                for (int bone = 0; bone < AvatarAnimationReader.BoneCount; bone++)
                {
                    w.Write(storedFrames(bone));
                    for (int f = 0; f < storedFrames(bone); f++)
                    {
                        WriteMatrix(w, matrix);
                    }
                }
            });
        }

        [Fact]
        public void AvatarAnimationReadsAllBonesAndPadsShortOnes()
        {
            Matrix matrix = Matrix.CreateRotationZ(0.5f) * Matrix.CreateTranslation(4, 5, 6);
            // Three frames for every bone except bone 70, which stores one.
            WriteAvatarAnimation("avatar", 3, 1, bone => bone == 70 ? 1 : 3, matrix);

            AvatarColladaAnimation animation = content.Load<AvatarColladaAnimation>("avatar");

            Assert.Equal(3, animation.FrameCount);
            Assert.Equal(71, animation.Frames.Length);
            // A bone with fewer stored frames gets identity and zero for the rest.
            Assert.Equal(new Vector3(4, 5, 6), animation.Frames[70].translation[0]);
            Assert.Equal(Vector3.Zero, animation.Frames[70].translation[2]);
            Assert.Equal(Quaternion.Identity, animation.Frames[70].rotation[2]);
            Assert.Equal(Quaternion.CreateFromRotationMatrix(matrix), animation.Frames[1].rotation[2]);
            // Only bone 0 is turned so Z is up: its rotation, then -90 degrees about X.
            Quaternion adjusted = animation.Frames[0].rotation[2];
            // The expected rotation is the matrix's Z turn followed by -90 degrees about X.
            Vector3 turned = Vector3.Transform(Vector3.UnitX, Matrix.CreateRotationZ(0.5f) * Matrix.CreateRotationX(MathHelper.ToRadians(-90)));
            // Compares the effect on a vector rather than the quaternions themselves, because q
            // and -q give the same rotation. The length check confirms a unit quaternion to four
            // decimals.
            Assert.Equal(1f, adjusted.Length(), 4);
            Assert.True(Vector3.Distance(turned, Vector3.Transform(Vector3.UnitX, adjusted)) < 1e-4f);
        }

        [Fact]
        public void AvatarAnimationWithoutPositiveCountHasNoBoneData()
        {
            // A count field of 0, so the file stops after the two ints.
            WriteAvatarAnimation("empty", 4, 0, bone => 0, Matrix.Identity);

            AvatarColladaAnimation animation = content.Load<AvatarColladaAnimation>("empty");

            Assert.Equal(4, animation.FrameCount);
            // The bone array still has all 71 entries, but with no data read, their rotation
            // arrays stay null.
            Assert.Equal(71, animation.Frames.Length);
            Assert.Null(animation.Frames[0].rotation);
        }
    }
}
