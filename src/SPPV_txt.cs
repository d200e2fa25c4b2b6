/*
 * Converts a line-based text model description into one binary buffer. Load drops comment lines
 * into the shared lines array and checks the two-line header. It then walks tagged records with a
 * single cursor, where each tag line is followed by a fixed or count-driven number of data lines.
 * Transform records become named nodes, and each mesh record first emits a synthetic child node
 * named from subMeshCount, then its vertices, indices and a trailing four-float line. The Get
 * helpers each parse one space-separated line, log problems and return whatever they parsed
 * instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace ShellPart
{
   /// <summary>
   /// All members are static, so the lines array and the mesh counter are shared by every caller
   /// and are overwritten by each Load.
   /// </summary>
   class SPPV_txt
   {
      public static byte[] buffer;
      /// <summary>
      /// Holds the non-comment lines of the file being loaded; the record loop reads it through the
      /// cursor x.
      /// </summary>
      private static string[] lines;
      /// <summary>
      /// Counts the meshes emitted since the last "t" record; it drives both the MeshN names and
      /// when the parent name is captured.
      /// </summary>
      private static int subMeshCount = 0;

      /// <summary>
      /// Returns true with the out buffer filled, or false with it null when the file is missing,
      /// the header is wrong or a tag is unknown. A bad count line or a record cut short makes
      /// int.Parse or lines[x] throw, and Load does not catch that. scaleFactor scales only mesh
      /// vertices, and cadRotation replaces the rotation of every mesh node.
      /// </summary>
      public static bool Load(string fn, float scaleFactor, Vector_4 cadRotation, out byte[] buffer)
      {
         int dtStart = Environment.TickCount;
         subMeshCount = 0;

         if (File.Exists(fn))
         {
            string[] linesAll = File.ReadAllLines(fn);

            // The first pass only counts non-comment lines so the second pass can fill an array of
            // exactly that size.
            int iOut = 0;
            for (int i = 0; i < linesAll.Length; i++)
            {
               if (linesAll[i].StartsWith("//")) continue;
               iOut++;
            }

            lines = new string[iOut]; iOut = 0;

            for (int i = 0; i < linesAll.Length; i++)
            {
               if (linesAll[i].StartsWith("//")) continue;
               linesAll[i] = linesAll[i].Replace("\n", "");
               linesAll[i] = linesAll[i].Replace("\r", "");
               lines[iOut] = linesAll[i]; iOut++;
            }

            System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
            System.IO.MemoryStream MS = new System.IO.MemoryStream();
            System.IO.BinaryWriter W = new System.IO.BinaryWriter(MS);

            string t, name = "", transformParentName = "", parentName = "";
            Vector_3 position = new Vector_3(0, 0, 0), scale = new Vector_3(1, 1, 1);
            Vector_4 q = new Vector_4(0, 0, 0, 1);

            int x;
            byte[] bytes;

            // Fewer than two non-comment lines count as a wrong header.
            if (lines.Length >= 2 && lines[0] == "SPP" && lines[1] == "0")
            {
               // header is "SPP0", but only its first three characters are written; BinaryWriter
               // defaults to UTF-8, so each of these ASCII characters takes one byte.
               string header = lines[0] + lines[1];

               W.Write(header[0]);
               W.Write(header[1]);
               W.Write(header[2]);

               int scheme_length = 0;
               // A four-byte integer zero follows the three header bytes.
               W.Write(scheme_length);
               x = 2;
               while (x < lines.Length)
               {
                  t = lines[x];
                  x++;


                  // A transform record takes five lines after the tag: parent name, name,
                  // position, rotation as x y z w, and scale. For example, the lines "", "Body",
                  // "0 0 0", "0 0 0 1", "1 1 1" give a root-level node with identity rotation.
                  if (t == "t")
                  {
                     // Resetting the counter makes the next mesh record take this node's name as
                     // its parent.
                     subMeshCount = 0;
                     transformParentName = lines[x]; x++;
                     name = lines[x]; x++;
                     position = GetVector3(lines[x], 1f); x++;
                     q = GetQuaternion(lines[x]); x++;
                     scale = GetVector3(lines[x], 1f); x++;

                     W.Write('t');
                     string st = transformParentName;

                     bytes = enc.GetBytes(st);
                     W.Write(bytes.Length);
                     W.Write(bytes);
                     st = name;

                     bytes = enc.GetBytes(st);
                     W.Write(bytes.Length);
                     W.Write(bytes);
                     W.Write(position.x);
                     W.Write(position.y);
                     W.Write(position.z);
                     W.Write(q.x);
                     W.Write(q.y);
                     W.Write(q.z);
                     W.Write(q.w);
                     W.Write(scale.x);
                     W.Write(scale.y);
                     W.Write(scale.z);
                  }
                  else if (t == "m")
                  {
                     // The parent is captured only for the first mesh because name becomes "Mesh1"
                     // right after. For a "t" named Body followed by two "m" records, the nodes
                     // Mesh1 and Mesh2 are both written under Body.
                     if (subMeshCount == 0) parentName = name;
                     name = "Mesh" + (subMeshCount + 1).ToString();
                     W.Write('t');
                     string st = parentName;
                     bytes = enc.GetBytes(st);
                     W.Write(bytes.Length);
                     W.Write(bytes);
                     st = name;
                     bytes = enc.GetBytes(st);
                     W.Write(bytes.Length);
                     W.Write(bytes);
                     // Position and scale are reused from the last transform record, while the
                     // rotation comes from cadRotation rather than the file.
                     W.Write(position.x);
                     W.Write(position.y);
                     W.Write(position.z);
                     W.Write(cadRotation.x);
                     W.Write(cadRotation.y);
                     W.Write(cadRotation.z);
                     W.Write(cadRotation.w);
                     W.Write(scale.x);
                     W.Write(scale.y);
                     W.Write(scale.z);
                     subMeshCount++;

                     int pt_s = int.Parse(lines[x]); x++;
                     int face_s = int.Parse(lines[x]); x++;
                     // A count this large is only logged; the mesh is still read and written as
                     // usual.
                     if (pt_s > 65535)
                     {
                        Log(fn);
                        Log(parentName + "->" + name + "(verts: " + pt_s.ToString() + ", tris: " + face_s.ToString() + ")");
                     }

                     int matID = int.Parse(lines[x]); x++;

                     // Indices are stored flat, three per triangle, so face_s = 2 gives six
                     // entries with triangle i at i*3 to i*3+2.
                     int[] faceData = new int[face_s * 3];
                     Vector_3[] pts = new Vector_3[pt_s];

                     for (int i = 0; i < pt_s; ++i)
                     {
                        // Each vertex is scaled as it is read; with scaleFactor 0.001 the line "10
                        // 20 30" becomes (0.01, 0.02, 0.03).
                        Vector_3 pt = GetVector3(lines[x], scaleFactor);
                        x++;
                        pts[i] = pt;
                     }

                     for (int i = 0; i < face_s; ++i)
                     {
                        int[] fd = GetFace(lines[x]);
                        x++;
                        faceData[i*3] = fd[0];
                        faceData[i*3 + 1] = fd[1];
                        faceData[i*3 + 2] = fd[2];
                     }

                     Vector_4 cola = GetVector4(lines[x]);
                     x++;
                     W.Write('m');
                     W.Write(pts.Length);
                     // Dividing the flat index count by three gives back face_s.
                     W.Write(faceData.Length / 3);
                     W.Write(matID);

                     foreach(Vector_3 p in pts)
                     {
                        W.Write(p.x);
                        W.Write(p.y);
                        W.Write(p.z);
                     }
                     foreach (int fp in faceData)
                     {
                        W.Write(fp);
                     }

                     W.Write(cola.x);
                     W.Write(cola.y);
                     W.Write(cola.z);
                     W.Write(cola.w);
                  }
                  else
                  {
                     // Any tag other than "t" or "m" aborts the whole load, and the bytes already
                     // written are discarded.
                     Log("Unexpected tag: " + t);
                     buffer = null;
                     return false;
                  }
               }
               // Flush pushes any bytes still held by the writer into MS before ToArray copies
               // them out.
               W.Flush();
               buffer = MS.ToArray();
               W.Close();
               MS.Close();

               // dtStart now holds the elapsed milliseconds since the start of Load.
               dtStart = Environment.TickCount - dtStart;
               Log(dtStart.ToString() + " ms to read file " + fn);
               return true;
            }
            else
            {
               Log("Wrong header!");
               buffer = null;
               return false;
            }
         }
         else
         {
            Log("File not found!");
            buffer = null;
            return false;
         }
      }

      /// <summary>
      /// The line is split on single spaces, so "1  2 3" gives four parts with an empty second one.
      /// Parsing that part throws, the exception is caught, and v returns with x = 1*scaleFactor
      /// while y and z stay 0. A line with fewer than three parts returns (0,0,0).
      /// </summary>
      private static Vector_3 GetVector3(string line, float scaleFactor)
      {
         Vector_3 v = new Vector_3(0, 0, 0);
         string[] values = line.Split(' ');
         if (values.Length >= 3)
            try
            {
               // The file always uses a decimal point, whatever the current culture.
               v.x = float.Parse(values[0], CultureInfo.InvariantCulture)*scaleFactor;
               v.y = float.Parse(values[1], CultureInfo.InvariantCulture)*scaleFactor;
               v.z = float.Parse(values[2], CultureInfo.InvariantCulture)*scaleFactor;
            }
            catch (Exception e)
            {
               Log(e.Message);
               return v;
            }
         else
         {
            Log("GetVector3() - wrong param count: " + (values.Length).ToString() + " = " + line);
            for (int i = 0; i < values.Length; i++) Log(">" + values[i] + "<");
         }
         return v;
      }

      /// <summary>
      /// The fallback here is all zeros, including w; parts beyond the fourth are ignored.
      /// </summary>
      private static Vector_4 GetVector4(string line)
      {
         Vector_4 v = new Vector_4(0,0,0,0);
         string[] values = line.Split(' ');
         if (values.Length >= 4)
            try
            {
               v.x = float.Parse(values[0], CultureInfo.InvariantCulture);
               v.y = float.Parse(values[1], CultureInfo.InvariantCulture);
               v.z = float.Parse(values[2], CultureInfo.InvariantCulture);
               v.w = float.Parse(values[3], CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
               Log(e.Message);
               for (int i = 0; i < values.Length; i++) Log(">" + values[i] + "<");
               return v;
            }
         else
         {
            Log("GetVector4() - wrong param count: " + (values.Length).ToString());
         }
         return v;
      }

      /// <summary>
      /// The fallback is the identity rotation (0,0,0,1), so a short or unparsable line leaves the
      /// node unrotated unless the failure comes after some components have already been set.
      /// </summary>
      private static Vector_4 GetQuaternion(string line)
      {
         Vector_4 v = new Vector_4(0, 0, 0, 1);
         string[] values = line.Split(' ');
         if (values.Length >= 4)
            try
            {
               v.x = float.Parse(values[0], CultureInfo.InvariantCulture);
               v.y = float.Parse(values[1], CultureInfo.InvariantCulture);
               v.z = float.Parse(values[2], CultureInfo.InvariantCulture);
               v.w = float.Parse(values[3], CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
               Log(e.Message);
               return v;
            }
         else
         {
            Log("GetQuaternion() - wrong param count: " + (values.Length).ToString());
         }
         return v;
      }

      /// <summary>
      /// Reads the first three parts as vertex indices using the current culture, ignores any extra
      /// parts, and leaves 0 in every slot not reached.
      /// </summary>
      private static int[] GetFace(string line)
      {
         int[] v = new int[3];
         string[] values = line.Split(' ');
         if (values.Length >= 3)
            try
            {
               for (int i = 0; i < 3; i++) v[i] = int.Parse(values[i]);
            }
            catch (Exception e)
            {
               Log(e.Message);
               return v;
            }
         else
         {
            Log("GetFace() - wrong param count: " + (values.Length).ToString());
         }
         return v;
      }

      private static void Log(string msg)
      {
         // Debug.Print is conditional on the DEBUG symbol, so builds without it produce no log
         // output.
         Debug.Print(msg);
      }
   }

   /// <summary>
   /// A class rather than a struct, so assigning a Vector_3 shares one instance instead of copying
   /// its values.
   /// </summary>
   class Vector_3
   {
      public float x = 0;
      public float y = 0;
      public float z = 0;
      public Vector_3(float xx, float yy, float zz)
      {
         x = xx; y = yy; z = zz;
      }
   }

   class Vector_4
   {
      public float x = 0;
      public float y = 0;
      public float z = 0;
      public float w = 0;
      public Vector_4(float xx, float yy, float zz, float ww)
      {
         x = xx; y = yy; z = zz; w = ww;
      }
   }
}
