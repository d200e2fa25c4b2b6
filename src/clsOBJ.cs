/*
 * Turns a part's surface geometry into an OBJ file with a matching MTL file. Faces of solid bodies
 * and work surfaces are grouped by their diffuse colour, each group is tessellated and written as
 * meshes into a temporary text file 000.3dtxt in the output folder, and SPPV_txt.Load turns that
 * file into a binary buffer. BufferToOBJ parses the buffer into the static builders objData and
 * mtlData, which SaveOBJ writes out as .obj and .mtl. _createOBJ is the only entry; the instance
 * lists hold one run's faces, colours and current mesh, while the static fields are shared by
 * every instance.
 */
using Inventor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace ShellPart
{
    class clsOBJ
    {
        #region Member
        #region inventor bezogen
        private Inventor.Application _oApp = null;
        private PartDocument _oDoc = null;
        private PartComponentDefinition _oCD = null;
        private TransientGeometry _oTG = null;
        #endregion
        #region File
        string sAppPath = "";
        string sObjOutName = "";
        System.IO.FileStream fileStream = null;
        #endregion
        #region Parameter
        /// <summary>
        /// Chord tolerance for CalculateFacets; _createOBJ sets it to 0.003 before tessellating.
        /// </summary>
        double dTol = 0.006;
        int iNumVertices = 0;
        int iNumTriangles = 0;
        int iNumVertTotal = 0;
        /// <summary>
        /// Vertices and triangles of the mesh being buffered; writeChildMeshData writes and then
        /// replaces them.
        /// </summary>
        List<double[]> dListVertexCoords = null;
        List<int[]> iListIndices = null;

        /// <summary>
        /// oListFace and sListAllColors are parallel, entry j holding a face and its colour key;
        /// sListColors holds each key once.
        /// </summary>
        List<Inventor.Face> oListFace = null;
        List<string> sListAllColors = null;        
        List<string> sListColors = null;

        /// <summary>
        /// Static, so shared across all instances; SaveOBJ resets objData, mtlData and objOffset
        /// for each file.
        /// </summary>
        static int version = 0;
        static string objGroupName = "";
        static StringBuilder objData = new StringBuilder();
        static StringBuilder mtlData = new StringBuilder();
        static int objOffset = 0;

        /// <summary>
        /// Per-mesh counters that trigger writing a mesh once it passes 60000 points or triangles.
        /// </summary>
        int iNumPtsTotal = 0;
        int iNumTrisTotal = 0;
        #endregion
        #endregion
        internal void _createOBJ(Inventor.Application oApp, PartDocument oD, string sPath, string sObjPathName)
        {
            _oApp = oApp;
            _oDoc = oD;
            _oCD = oD.ComponentDefinition;
            _oTG = _oApp.TransientGeometry;

            sAppPath = sPath;

            dTol = 0.003;
            sObjOutName = sObjPathName;
            // A leftover intermediate file from an earlier run is removed first.
            try
            {
                System.IO.File.Delete(sAppPath + "000.3dtxt");
            }
            catch
            { }

            // The first face whose appearance can't be read falls back to black.
            bR = 0;
            bG = 0;
            bB = 0;
            calcOBJ();
        }

        private void calcOBJ()
        {            
            oListFace = new List<Inventor.Face>();
            sListColors = new List<string>();
            sListAllColors = new List<string>();

            for (int i = 1; i <= _oCD.SurfaceBodies.Count;i++)
                chkFaces(_oCD.SurfaceBodies[i]);
            // Work surfaces are tessellated too, body by body.
            for (int i = 1; i <= _oCD.WorkSurfaces.Count; i++)
            {
                for (int ii = 1; ii <= _oCD.WorkSurfaces[i].SurfaceBodies.Count; ii++)
                    chkFaces(_oCD.WorkSurfaces[i].SurfaceBodies[ii]);
            }
            calcFaces();            

            bufferTXT = new byte[0];
            Vector_4 oRotation = new Vector_4(0.0f, 0.0f, 0.0f, 1.0f);

            // The text file written by calcFaces is loaded into bufferTXT, which SaveOBJ parses.
            SPPV_txt.Load(sAppPath + "000.3dtxt", 1.0f, oRotation, out bufferTXT);
            System.Diagnostics.Debug.Print(bufferTXT.Length.ToString());
            SaveOBJ(sObjOutName, bufferTXT);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            try
            {
                System.IO.File.Delete(sAppPath + "000.3dtxt");               
            }
            catch
            { }

        }
        #region calc Faces
        /// <summary>
        /// Kept between faces: when a face's colour lookup fails, it takes the colour of the face
        /// before it.
        /// </summary>
        Byte bR;
        Byte bG;
        Byte bB;
        private void chkFaces(SurfaceBody oBody)
        {
            int iCnt = 0;

            // Gehe alle Faces durch
            foreach (Face oF in oBody.Faces)
            {       
                iCnt = iCnt + 1;
                string sColor = "";
                string sColor2 = "";

                try
                {
                    Inventor.Asset oARet = oF.Appearance;                   

                    Inventor.TransientObjects oTranObj = _oApp.TransientObjects;
                    Inventor.ColorAssetValue oCAV = null; ;

                    // Reads the diffuse colour of the face's appearance; a missing entry or a
                    // failed cast lands in the empty catch.
                    oCAV = (Inventor.ColorAssetValue)oARet["generic_diffuse"];
                    
                    bR = oCAV.Value.Red;
                    bG = oCAV.Value.Green;
                    bB = oCAV.Value.Blue;
                }
                catch
                {
                }
                sColor = bR.ToString() + "x" + bG.ToString() + "x" + bB.ToString();

                // Shifting right then left clears the lowest bit, e.g. 255 becomes 127 then 254,
                // and 37 becomes 18 then 36, so colours differing only in that bit share one key
                // and one mesh.
                bR = Convert.ToByte(bR >> 1);
                bB = Convert.ToByte(bB >> 1);
                bG = Convert.ToByte(bG >> 1);

                bR = Convert.ToByte(bR << 1);
                bB = Convert.ToByte(bB << 1);
                bG = Convert.ToByte(bG << 1);
                
                sColor2 = bR.ToString() + "x" + bG.ToString() + "x" + bB.ToString();

                // Keys keep first-seen order, which is the order the colour meshes are written.
                if (!sListColors.Contains(sColor2))
                {
                    sListColors.Add(sColor2);

                }
                oListFace.Add(oF);
                sListAllColors.Add(sColor2);
            }
        }
        private void calcFaces()
        {
            // Opens the output file and starts the in-memory writer that the later write methods
            // share.
            writeHeader(sAppPath + "000.3dtxt");
            try
            {
                // The part name becomes the name of the child transform that all colour meshes
                // follow.
                string sPart = _oDoc.DisplayName.Replace(".ipt", "");

                System.Windows.Forms.Application.DoEvents();

                writeChildHeader(sPart);
                // One writeChildMesh call per distinct colour key, each emptying its faces from
                // the parallel lists.
                for (int i = 0; i < sListColors.Count; i++)
                {
                    System.Windows.Forms.Application.DoEvents();

                    System.Windows.Forms.Application.DoEvents();
       
                    writeChildMesh(sListColors[i]);
                }
                // The whole file is built in memory and written in one go; the file stream is
                // closed in the finally, also when the tessellation throws.
                sW.Flush();
                Byte[] bFileBytes = mstream.ToArray();
                fileStream.Write(bFileBytes, 0, bFileBytes.Length);
            }
            finally
            {
                fileStream.Close();
            }
            mstream.Close();
            sW = null;
        }
        #endregion

        #region OBJ
        private MemoryStream mstream;
        private StreamWriter sW;
        private static byte[] sBytes;
        private static byte[] bufferTXT;
        private static UTF8Encoding enc;
        private static char[] magic;
        private static int fileVersion;
        private static BinaryReader breader;
        private static MemoryStream memoryStream;
        private void writeHeader(string fn)
        {
            // new UTF8Encoding() writes no byte order mark, so the file starts with the header
            // characters.
            enc = new UTF8Encoding();
            mstream = new MemoryStream();
            fileStream = new FileStream(fn, FileMode.Create);
            sW = new StreamWriter(mstream, enc);
            // Header: three marker characters on one line, then the static version number.
            sW.Write((char)83);
            sW.Write((char)80);
            sW.WriteLine((char)80);
            sW.WriteLine(clsOBJ.version);
            

            // Root transform named "000" with an empty parent; writeChildHeader names "000" as its
            // parent.
            writeParent("000");
        }
        #region writeChildHeader        
        private void writeParent(string sName)
        {
            sW.WriteLine((char)116);

            string s = "";
            // The empty parent name yields no bytes, leaving just an empty line.
            sBytes = enc.GetBytes(s);
            for (int i = 0; i < sBytes.Length; i++)
                sW.Write((char)sBytes[i]);
            sW.WriteLine();

            s = sName;
            sBytes = enc.GetBytes(s);
            for (int i = 0; i < sBytes.Length; i++)
                sW.Write((char)sBytes[i]);
            sW.WriteLine();

            sW.WriteLine("// POSITION");
            // 0 and 1 format without a decimal separator, so the current culture does not change
            // these lines.
            sW.Write(Convert.ToSingle(0).ToString() + " ");
            sW.Write(Convert.ToSingle(0).ToString() + " ");
            sW.WriteLine(Convert.ToSingle(0).ToString());

            sW.WriteLine("// ROTATION");
            sW.Write(Convert.ToSingle(0).ToString() + " ");
            sW.Write(Convert.ToSingle(0).ToString() + " ");
            sW.Write(Convert.ToSingle(0).ToString() + " ");
            sW.WriteLine(Convert.ToSingle(0).ToString());

            sW.WriteLine("// SCALE = 1, Punkt-Koordinaten in CM");
            sW.Write(Convert.ToSingle(1).ToString() + " ");
            sW.Write(Convert.ToSingle(1).ToString() + " ");
            sW.Write(Convert.ToSingle(1).ToString());
            sW.WriteLine();
        }

        /// <summary>
        /// Same layout as writeParent: marker, parent "000", the part name, then zero position and
        /// rotation and unit scale.
        /// </summary>
        private void writeChildHeader(string sNameOcc)
        {
            sW.WriteLine((char)116);

            string s = "000";
            sBytes = enc.GetBytes(s);
            for (int l = 0; l < sBytes.Length; l++)
                sW.Write((char)sBytes[l]);
            sW.WriteLine();

            s = sNameOcc;
            sBytes = enc.GetBytes(s);
            for (int l = 0; l < sBytes.Length; l++)
                sW.Write((char)sBytes[l]);
            sW.WriteLine();

            float fX = Convert.ToSingle(0.0000);
            float fY = Convert.ToSingle(0.0000);
            float fZ = Convert.ToSingle(0.0000);
            float fR = Convert.ToSingle(0.0000);            
            float fS = Convert.ToSingle(1);

            sW.WriteLine("// POSITION");
            sW.Write(fX.ToString() + " ");
            sW.Write(fY.ToString() + " ");
            sW.WriteLine(fZ.ToString());

            sW.WriteLine("// ROTATION");
            sW.Write(fX.ToString() + " ");
            sW.Write(fY.ToString() + " ");
            sW.Write(fZ.ToString() + " ");
            sW.WriteLine(fR.ToString());

            sW.WriteLine("// SCALE = 1");
            sW.Write(fS.ToString() + " ");
            sW.Write(fS.ToString() + " ");
            sW.WriteLine(fS.ToString());
        }
        #endregion
        #region write Child Meshes
        private void writeChildMesh(string sColor)
        {
            iNumPtsTotal = 0;
            iNumTrisTotal = 0;

            Inventor.ObjectCollection oCol = _oApp.TransientObjects.CreateObjectCollection();
            List<int> iList = new List<int>();
            // Removing entry j moves the next one into slot j, hence j--; for [A red, B blue, C
            // red] and "red", A is taken, B is checked at j = 0, and C is taken at j = 1.
            for (int j = 0; j < sListAllColors.Count; j++)
            {
                if (sListAllColors[j] == sColor)
                {
                    oCol.Add(oListFace[j]);
                    iList.Add(j);
                    oListFace.RemoveAt(j);
                    sListAllColors.RemoveAt(j);
                    j--;
                }
            }

            this.iNumVertices = 0;
            this.iNumTriangles = 0;
            this.iNumVertTotal = 0;
            dListVertexCoords = new List<double[]>();
            iListIndices = new List<int[]>();

            int i = oCol.Count;
            int di = 0;

            // The collection is 1-based; the first face is tessellated and then removed until none
            // remain.
            while (oCol.Count > 0)
            {
                di = di + 1;
                getFaceInfos((Face)oCol[1]);
                 oCol.Remove(1);

                // Checked after each whole face, so a mesh can end up one face's worth above
                // 60000; the rest of the colour continues in a new mesh of the same colour.
                if (iNumPtsTotal > 60000 || iNumTrisTotal > 60000)
                {
                    writeChildMeshData(sColor);
                    System.Diagnostics.Debug.Print("+++++++++++++++ Mesh ausgeben " + iNumTrisTotal.ToString());
                    System.Diagnostics.Debug.Print(iNumVertices.ToString());
                    System.Diagnostics.Debug.Print(iNumTriangles.ToString());
                    iNumTrisTotal = 0;
                    iNumPtsTotal = 0;
                }
            }

            iList.Clear();
            iList = null;
            oCol.Clear();
            oCol = null;
            GC.Collect();
            // Writes what is left after the last split; if a split fell on the final face, nothing
            // remains and no empty mesh is written.
            if (iNumVertices > 0)
                writeChildMeshData(sColor);
        }
        
        private void writeChildMeshData(string sCol)
        {           
            sW.WriteLine((char)109);

            sW.WriteLine("// ANZ. VERICES + DREIECKE + FORMAT");
            // Format 1 leaves bit 2 clear, so DumpMeshOBJ expects no normals, and none are
            // written.
            int format = 1;
            sW.WriteLine(iNumVertices.ToString());
            sW.WriteLine(iNumTriangles.ToString());
            sW.WriteLine(format.ToString());

            sW.WriteLine("// PUNKTE: X INVERTIERT");
            for (int i = 0; i < dListVertexCoords.Count;i++)
            {
                double[] dCoords = dListVertexCoords[i];
                sW.WriteLine(dCoords[0].ToString(CultureInfo.InvariantCulture) + " " + dCoords[1].ToString(CultureInfo.InvariantCulture) + " " + dCoords[2].ToString(CultureInfo.InvariantCulture));
            }

            sW.WriteLine("// INDICES FOR TRINAGLES INVERTED");
            for (int j=0;j<iListIndices.Count;j++)
            {
                int[] iCoords = iListIndices[j];
                // Each triangle is written in reverse vertex order.
                sW.WriteLine(iCoords[2].ToString() + " " + iCoords[1].ToString() + " " + iCoords[0].ToString());
            }

            sW.WriteLine("// COLOR");

            // A key such as "254x0x36" becomes 254/255, 0 and 36/255 as fractions, followed by
            // alpha 1.
            string[] sHelp = sCol.Split(Convert.ToChar("x"));
            double R = Convert.ToDouble(sHelp[0]) / 255;
            double G = Convert.ToDouble(sHelp[1]) / 255;
            double B = Convert.ToDouble(sHelp[2]) / 255;
            sW.WriteLine(R.ToString(CultureInfo.InvariantCulture) + " " + G.ToString(CultureInfo.InvariantCulture) + " " + B.ToString(CultureInfo.InvariantCulture) + " 1");

            // Reset so the next mesh's indices restart at 0 and its vertex list starts empty.
            iNumVertices = 0;
            this.iNumTriangles = 0;
            iNumVertTotal = 0;
            dListVertexCoords = new List<double[]>();
            iListIndices = new List<int[]>();
            
        }
        private void getFaceInfos(Face oF)
        {            
            int numV = 0;
            int numT = 0;
            double[] newV = new double[1];
            double[] newN = new double[1];
            int[] inds = new int[1];

            // Fills flat arrays: three doubles per vertex in newV and three indices per triangle
            // in inds.
            oF.CalculateFacets(dTol, out numV, out numT, out newV, out newN, out inds);

            iNumVertices = iNumVertices + numV;
            iNumTriangles = iNumTriangles + numT;
            iNumPtsTotal = iNumPtsTotal + numV;
            iNumTrisTotal = iNumTrisTotal + numT;

            for (int l = 0; l < newV.Length; l+=3)
            {                
                double[] dCoords = new double[3];
                // The x coordinate is negated here; DumpMeshOBJ negates x again when writing OBJ
                // lines.
                dCoords[0] = newV[l] * -1;
                dCoords[1] = newV[l + 1];
                dCoords[2] = newV[l + 2];                
                dListVertexCoords.Add(dCoords);
            }

            for (int l2 = 0; l2 < inds.Length; l2+=3)
            {
                int[] iCoords = new int[3];
                // Indices are taken as 1-based: minus 1, plus the vertices already buffered; with
                // 10 buffered, indices 1, 2, 3 become 10, 11, 12.
                iCoords[0] = inds[l2] + iNumVertTotal - 1;
                iCoords[1] = inds[l2 + 1] + iNumVertTotal - 1;
                iCoords[2] = inds[l2 + 2] + iNumVertTotal - 1;
                iListIndices.Add(iCoords);
            }
            // Advances the offset so the next face's indices follow this face's vertices.
            iNumVertTotal = iNumVertTotal + numV;
        }

        #endregion
        #endregion
        #region calc bufferTXT to OBJ

        private bool SaveOBJ(string fileName, byte[] buffer)
        {
            // Cleared per call, so one instance's earlier output does not leak into this file.
            objData = new StringBuilder();
            mtlData = new StringBuilder();

            if (buffer.Length > 0)
            {
                try
                {
                    string mtlName = System.IO.Path.GetFileNameWithoutExtension(fileName) + ".mtl";
                    objOffset = 0;
                    // The material file is referenced by name relative to the OBJ file.
                    objData.Append("mtllib ./" + mtlName + "\n");

                    // Both files are written only after the buffer was parsed; an empty buffer or
                    // an exception returns false.
                    if (BufferToOBJ(buffer) == true)
                    {
                        StreamWriter objFile = new StreamWriter(fileName);
                        objFile.Write(objData.ToString());
                        objFile.Close();

                        // The MTL file sits next to the OBJ file with the same base name.
                        mtlName = System.IO.Path.ChangeExtension(fileName, "mtl");
                        objFile = new StreamWriter(mtlName);
                        objFile.Write(mtlData.ToString());
                        objFile.Close();

                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
                return false;
        }


        public static bool BufferToOBJ(byte[] buffer)
        {
            enc = new UTF8Encoding();
            memoryStream = new MemoryStream(buffer);
            breader = new BinaryReader(memoryStream);
            
            // Buffer header: three characters and an Int32 version, both copied into the OBJ as
            // comments.
            magic = breader.ReadChars(3);            
            objData.Append("# magic: " + new string(magic) + "\n");

            fileVersion = breader.ReadInt32();
            objData.Append("# version: " + fileVersion.ToString() + "\n");

            // At the end of the stream PeekChar gives -1, so the loop ends when ReadChar's
            // end-of-stream exception is caught, at a zero character, or at any marker other than
            // t or m.
            while (breader.PeekChar() != 0)
            {
                try
                {
                    char cNextChar = breader.ReadChar(); // type of next item
                    if (cNextChar == 't')
                    {
                        // transform header has 2 strings (parent & name) and 9 floats 
                        DumpTransformOBJ(breader);
                        continue;
                    }

                    if (cNextChar == 'm')
                    {
                        // mesh header has 3 ints
                        DumpMeshOBJ(breader);
                        continue;                        
                    }
                    else
                        break;
                }
                catch
                {
                    break;
                }
            } // end while not eof
            breader.Close();
            memoryStream.Close();
            // Returns true once the header was read; errors inside the loop only end parsing
            // early.
            return true;
        }
        
        private static void DumpTransformOBJ(BinaryReader breader)
        {
            // transform header has 2 strings (parent & name) and 9 floats 
            string parentname = "";
            string objectname = "";
            int iStrLength;
            byte[] strBytes;

            // Each name is an Int32 length followed by that many bytes; length 0 leaves the name
            // empty.
            iStrLength = breader.ReadInt32();
            if (iStrLength > 0)
            {
                strBytes = breader.ReadBytes(iStrLength);
                parentname = enc.GetString(strBytes);
            }
                
            iStrLength = breader.ReadInt32();
            if (iStrLength > 0)
            {
                strBytes = breader.ReadBytes(iStrLength);
                objectname = enc.GetString(strBytes);
            }

            // Group and material share this name. SPPV_txt gives every mesh its own transform
            // (Mesh1, Mesh2, ...), so each mesh, one a colour, gets its own material entry.
            objGroupName = parentname + "_" + objectname;

            // The nine floats must be consumed to keep the reader on the next marker.
            Vector_3 xlate = new Vector_3(breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle());
            Vector_4 rotate = new Vector_4(breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle());
            Vector_3 scale = new Vector_3(breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle());
        }
        private static void DumpMeshOBJ(BinaryReader breader)
        {
            // The group and material lines come from the most recent transform record.
            objData.Append("g " + objGroupName + "\n");
            objData.Append("usemtl " + objGroupName + "\n");

            // mesh header has 3 ints
            System.Int32 nVerts = breader.ReadInt32();
            System.Int32 nTris = breader.ReadInt32();
            System.Int32 istyle = breader.ReadInt32();

            // read in the vert list
            Vector_3[] vertList = new Vector_3[nVerts];

            objData.Append("# vertices\n");
            for (int i = 0; i < nVerts; i++)
            {
                vertList[i] = new Vector_3(breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle());
                // Vertices are written in file order, x negated, in invariant culture so decimals
                // use a point.
                objData.Append("v " + (-vertList[i].x).ToString(CultureInfo.InvariantCulture) + " " + vertList[i].y.ToString(CultureInfo.InvariantCulture) + " " + vertList[i].z.ToString(CultureInfo.InvariantCulture) + "\n");
            }



            // read the normal list
            if ((istyle & 2) == 2)
            {
                Vector_3[] normList = new Vector_3[nVerts];
                objData.Append("# normals\n");
                for (int i = 0; i < nVerts; i++)
                {
                    normList[i] = new Vector_3(breader.ReadSingle(), breader.ReadSingle(), breader.ReadSingle());
                    objData.Append("vn " + (-normList[i].x).ToString(CultureInfo.InvariantCulture) + " " + normList[i].y.ToString(CultureInfo.InvariantCulture) + " " + normList[i].z.ToString(CultureInfo.InvariantCulture) + "\n");
                }
            }

            // read the triangle vert index list
            int[] triList = new int[nTris * 3];
            objData.Append("# faces\n");
            for (int i = 0; i < nTris; i++)
            {
                triList[i * 3 + 0] = breader.ReadInt32();
                triList[i * 3 + 1] = breader.ReadInt32();
                triList[i * 3 + 2] = breader.ReadInt32();
                // OBJ indices are 1-based and count across the whole file, and the triangle order
                // is reversed; after a first mesh of 100 vertices, triangle (0, 1, 2) becomes "f
                // 103 102 101".
                objData.Append("f " + (triList[i * 3 + 2] + (1) + objOffset).ToString() + " " + (triList[i * 3 + 1] + (1) + objOffset).ToString() + " " + (triList[i * 3 + 0] + (1) + objOffset).ToString() + "\n");
            }

            // The four floats after the faces are the colour with alpha; Kd takes the colour, the
            // alpha is read past.
            string sDiffuseColor = breader.ReadSingle().ToString(CultureInfo.InvariantCulture) + " " + breader.ReadSingle().ToString(CultureInfo.InvariantCulture) + " " + breader.ReadSingle().ToString(CultureInfo.InvariantCulture);
            breader.ReadSingle();
            string sAmbientSpecularColor = "0.2 0.2 0.2";

            // Moved past this mesh's vertices so the next mesh's faces point at its own vertices.
            objOffset += nVerts;

            // Each mesh gets a material entry with its read colour as Kd and fixed Ka, Ks, Ns and
            // illum values.
            mtlData.Append("newmtl " + objGroupName + "\n");
            mtlData.Append("Ka " + sAmbientSpecularColor + "\n");
            mtlData.Append("Ks " + sAmbientSpecularColor + "\n");
            mtlData.Append("Kd " + sDiffuseColor + "\n");
            mtlData.Append("Ns  400.0" + "\n");
            mtlData.Append("illum 2" + "\n\n");
        }
        #endregion        
    }
}
