/*
 * Stand-in for the engine's assets and media: Sprite and AudioClip (named placeholders; a sprite
 * of an unnamed texture is named by its size), Texture2D (no renderer, so read pixels stay blank,
 * but EncodeToPNG writes a real PNG and LoadImage takes the size of one back), AudioSource (prints
 * what it would play), Camera, ParticleSystemRenderer and Collision2D.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture.name ?? texture.width + "x" + texture.height };
        }
    }

    public class AudioClip : Object
    {
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes the size from a PNG's header; there is no renderer to draw its pixels.</summary>
        public bool LoadImage(byte[] data)
        {
            width = Int(data, 16);
            height = Int(data, 20);
            return true;
        }

        /// <summary>There is no renderer to read from: the pixels stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>An RGBA PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            header.Write(BigEndian(width), 0, 4);
            header.Write(BigEndian(height), 0, 4);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            png.Write(BigEndian(data.Length), 0, 4);
            png.Write(body, 0, body.Length);
            png.Write(BigEndian((int)~crc), 0, 4);
        }

        static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static int Int(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play() { Say("play " + clip.name + (loop ? " (loop)" : "")); }
        public void Pause() { Say("pause " + clip.name); }
        public void UnPause() { Say("unpause " + clip.name); }
        public void Stop() { Say("stop"); }
        public void PlayOneShot(AudioClip clip) { Say("one-shot " + clip.name); }

        void Say(string what)
        {
            Host.Print("[sound] " + gameObject.name + ": " + what);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Live())
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                }
                return null;
            }
        }

        /// <summary>An orthographic camera: the screen's height spans twice orthographicSize world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unit, centre.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    public class ParticleSystemRenderer : Component
    {
        public int sortingOrder;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
