using Inventor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace ShellPart
{
    class clsCSW
    {
        Inventor.Application _oApp;
        PartDocument _oDoc = null;
        PartComponentDefinition _oCD = null;

        List<UserCoordinateSystem> oListUCS = null;
        List<UserCoordinateSystem> oListMCS = null;

        internal List<string> _sListLines = null;
        List<string> sListLineNumbers = null;

        StreamWriter sW = null;

        internal void _getCSW(Inventor.Application oIVapp, PartDocument oD)
        {
            _oApp = oIVapp;
            _oDoc = oD;
            _oCD = _oDoc.ComponentDefinition;

            getUCS();
        }

        private void getUCS ()
        {
            oListUCS = new List<UserCoordinateSystem>();
            _sListLines = new List<string>();
            sListLineNumbers = new List<string>();

            foreach (UserCoordinateSystem oUCS in _oCD.UserCoordinateSystems)
            {
                try
                {
                    // A UCS without attribute sets throws here, and the empty catch skips it, so
                    // unmarked coordinate systems are left out without notice.
                    if (oUCS.AttributeSets[1].Name == "OBREREN_CSW")
                    {
                        oListUCS.Add(oUCS);
                    }
                }
                catch
                { }
            }
        }

        internal void _writeUCS (string sStepFile)
        {
            StreamReader sRd = new StreamReader(sStepFile, System.Text.Encoding.Default);
            sW = new StreamWriter(sStepFile.Replace("_tmp.stp", ".stp"), false, System.Text.Encoding.Default);

            // This holds the highest "#n=" number seen so far, and the new entities are numbered
            // from it. It stays 0 if no entity line is found, and then the new entities would
            // start at #1.
            long lLineNo = 0;                                     
            string sCheck = "";
            bool bCheck = true;

            while (!sRd.EndOfStream)                                // Für jede Zeile im Stream
            {
                string sInput = sRd.ReadLine();                     // Ausgabe Originaldatei

                if (sInput.Contains("SURFACE_STYLE_TRANSPARENT"))   // Ersetze 0.8 Transparent by 0.
                {
                    // This keeps only the text before the first "(" and writes a transparency of
                    // 0. Any parameters after that bracket are dropped.
                    string[] sS = sInput.Split(Convert.ToChar("("));
                    sW.WriteLine(sS[0] + "(0.);");
                    // Its number counts too, so a style written last is not numbered twice.
                    long lT = getNumber(sInput);
                    if (lT > 0) lLineNo = lT;
                }

                else if (sInput != "ENDSEC;")                       // Alle Lines außer ENDSEC;
                {
                     if (bCheck)
                    {
                        sCheck = sInput;                            // "ISO-10303-21;"
                        bCheck = false;
                    }
                        
                    sW.WriteLine(sInput);                           // Ausgabe von "ISO-10303-21;" ... "DATA;"
                                         
                    if (sInput.StartsWith("#"))                     // Check ob eine Line-Nummer zug.
                    {
                        long lL = getNumber(sInput);                // Line number ermitteln
                        // getNumber returns 0 for lines it cannot parse, so continuation lines and
                        // malformed lines never reset the counter.
                        if (lL > 0) lLineNo = lL;
                    }
                }
                else                                                // Line_number and "END-ISO...."
                {
                    string s02 = sRd.ReadLine();                    // Rest der Zeile einlesen

                    // The end marker is checked against the first file line ("END-" plus the
                    // header), so the new entities go only before the final ENDSEC of the DATA
                    // section. An earlier ENDSEC, such as the header's, is copied through together
                    // with the line after it.
                    if (s02 == "END-" + sCheck)
                    {
                        // The order PCS, MCS, CSW and then the other named systems sets the entity
                        // numbers. Each step continues from the number the previous one returned,
                        // so the numbers in the file stay unique and ascending after the last
                        // existing entity.
                        long lLine02 = addPCS(lLineNo);
                        lLine02 = addMCS(lLine02);

                        // ************************************ writing CSW into STEP-file ************
                        lLine02 = addCSW(lLine02, "CSW");

                        List<string> oListExUCS = new List<string>();

                        // This gathers every other distinct type name once, so each additional
                        // workpiece system group is written by a single addCSW call in the order
                        // of first appearance.
                        for (int u=0; u< oListUCS.Count; u++)
                        {
                            if (oListUCS[u].AttributeSets.Count > 0)
                            {
                                if ((oListUCS[u].AttributeSets[1][1].Value.ToString() != "PCS")
                                    && (oListUCS[u].AttributeSets[1][1].Value.ToString() != "MCS")
                                    && (oListUCS[u].AttributeSets[1][1].Value.ToString() != "CSW"))
                                {
                                    if (!oListExUCS.Contains(oListUCS[u].AttributeSets[1][1].Value.ToString()))
                                    {
                                        oListExUCS.Add(oListUCS[u].AttributeSets[1][1].Value.ToString());
                                    }
                                }
                            }
                        }

                        for (int u = 0; u < oListExUCS.Count; u++)
                            lLine02 = addCSW(lLine02, oListExUCS[u]); // but jsut for "External-CSW's"

                        // ******************************************************** writing finished ********************

                        sW.WriteLine("ENDSEC;");                    //  Endsec
                        sW.WriteLine("END-" + sCheck);              //  "END-ISO...."
                        break;
                    }

                    sW.WriteLine(sInput); // "ENDSEC"
                    sW.WriteLine(s02); // "END-ISO...."

                }
            }

            sRd.Close();
            sRd = null;

            sW.Flush();
            sW.Close();
            sW = null;

            // The written file is read again so the new AXIS2_PLACEMENT_3D numbers gathered in
            // sListLineNumbers can be added to the shape representation line.
            writeUCSinfo(sStepFile.Replace("_tmp.stp", ".stp"));
        }

        private void writeUCSinfo (string sStepFileName)
        {
            // The ADVANCED_BREP_SHAPE_REPRESENTATION line is rewritten into a sibling "_001" file,
            // which then replaces the original. Reading and writing the same path at once is not
            // possible.
            string sFile000 = sStepFileName.Replace(".stp", "_001.stp");
            sW = new StreamWriter(sFile000, false, System.Text.Encoding.Default);
            
            StreamReader sRd = new StreamReader(sStepFileName, System.Text.Encoding.Default);

            while (!sRd.EndOfStream)                                // Für jede Zeile im Stream
            {
                string sInput = sRd.ReadLine();                     // Ausgabe Originaldatei

                if (sInput.Contains("ADVANCED_BREP_SHAPE_REPRESENTATION"))
                {
                    Debug.Print(sInput);                                // Zeile ob ADVANCED_BREP_SHAPE_REPRESENTATION
                    // Splitting on commas puts the name in [0] and the start of the item list in
                    // [1], for example "(#10" or "(#10)". The fields up to the one that closes the
                    // list are joined into [1] again, for example "(#10,#11)". Removing ")" lets
                    // the new numbers be appended before the list is closed again.
                    string[] sLineInfo = sInput.Split(Convert.ToChar(","));
                    int iEnd = 1;
                    while (!sLineInfo[iEnd].Contains(")")) sLineInfo[1] = sLineInfo[1] + "," + sLineInfo[++iEnd];
                    Debug.Print(sLineInfo[1]);

                    string sLine = (sLineInfo[1].Replace(")", ""));

                    // Every placement written for the part is added to every brep representation
                    // line in the file.
                    for (int s = 0; s < sListLineNumbers.Count; s++)
                        sLine = sLine + "," + sListLineNumbers[s];

                    sLine = sLine + ")";

                    Debug.Print(sLine);

                    string sLines = sLineInfo[0] + "," + sLine;

                    // The fields after the item list are joined back with commas, so the context
                    // reference is kept as it was.
                    for (int i = iEnd + 1; i < sLineInfo.Length; i++)
                    {
                        sLines = sLines + "," + sLineInfo[i];
                    }

                    Debug.Print(sLines);

                    sW.WriteLine(sLines);

                }
                else
                {
                    sW.WriteLine(sInput);
                }
            }

            sW.Flush();
            sW.Close();
            sW = null;

            sRd.Close();
            sRd = null;

            File.Delete(sStepFileName);             // Delete "BLAH_tmp.stp"
            File.Copy(sFile000, sStepFileName);     // Copy "BLAH_001.stp"
            File.Delete(sFile000);                  // Delete "BLAH_001.stp"
        }


        private long getNumber(string sInput)
        {
            long lRetVal = 0;

            // "#123=FOO(...)" gives "123". Text that is not a number before the "=" makes the
            // conversion throw and return 0.
            string[] sNumAll = sInput.Split(Convert.ToChar("="));
            string sNumT = sNumAll[0].Replace("#", "");

            try
            {
                lRetVal = Convert.ToInt64(sNumT);
            }
            catch
            {
                lRetVal = 0;
            }
            return lRetVal;
        }

        private long addPCS(long lLineNo)
        {
            long lLine = lLineNo;

            // This holds the entity numbers of the point, the axis and the refdir, which the
            // placement entry refers to.
            long[] lL000 = new long[3];


            // *** SHAPE REPRESENTATION = PCS ***
            // **********************************

            // CARTESIAN_POINT Line 1
            lLine++;
            lL000[0] = lLine;
            sW.WriteLine("#" + lLine.ToString() + "=CARTESIAN_POINT('',(" + "0" + "," + "0" + "," + "0" + "));");
            // _sListLines collects the same entities without their "#n" prefix, for reuse when the
            // assembly is written. The "#Line-k#" placeholders in the placement entry are resolved
            // later in _writeAssy.
            _sListLines.Add("=CARTESIAN_POINT('',(" + "0" + "," + "0" + "," + "0" + "));");

            // DIRECTION Z/Axis (0,0,1) Line 2
            lLine++;
            lL000[1] = lLine;
            sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'axis'" + ",(" + "0" + "," + "0" + "," + "1" + "));");
            _sListLines.Add("=DIRECTION(" + @"'axis'" + ",(" + "0" + "," + "0" + "," + "1" + "));");

            // DIRECTION X/Axis (1,0,0) Line 3
            lLine++;
            lL000[2] = lLine;
            sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'refdir'" + ",(" + "1" + "," + "0" + "," + "0" + "));");
            _sListLines.Add("=DIRECTION(" + @"'refdir'" + ",(" + "1" + "," + "0" + "," + "0" + "));");

            // AXIS2_PLACEMENT_3D Line 4
            lLine++;
            sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('PCS',#" + lL000[0].ToString() + ",#" + lL000[1].ToString() + ",#" + lL000[2].ToString() + ");");
            sListLineNumbers.Add("#" + lLine.ToString());
            // The placeholder order, Line-3, Line-2, Line-1, matches point, axis, refdir, because
            // these three are written just before the placement.
            _sListLines.Add("=AXIS2_PLACEMENT_3D('PCS',#Line-3#,#Line-2#,#Line-1#);");

            // *********

            return lLine;
        }

        private long addMCS(long lLineNo)
        {
            // Annahme
            // oListUCS = alle vorhandenen UCS in Part
                
            long lLine = lLineNo;
            getNumUCS("MCS");

            // Kein MCS vorhanden
            if (oListMCS.Count == 0)
            {
                // With no marked MCS, a default MCS at the origin with axis (0,0,1) and refdir
                // (1,0,0) is written, so the output always contains an MCS placement.
                long[] lL000 = new long[3];
  
                // *** SHAPE REPRESENTATION = MCS ***
                // **********************************

                // CARTESIAN_POINT Line 1
                lLine++;
                lL000[0] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=CARTESIAN_POINT('',(" + "0" + "," + "0" + "," + "0" + "));");
                _sListLines.Add("=CARTESIAN_POINT('',(" + "0" + "," + "0" + "," + "0" + "));");

                // DIRECTION Z/Axis (0,0,1) Line 2
                lLine++;
                lL000[1] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'axis'" + ",(" + "0" + "," + "0" + "," + "1" + "));");
                _sListLines.Add("=DIRECTION(" + @"'axis'" + ",(" + "0" + "," + "0" + "," + "1" + "));");

                // DIRECTION X/Axis (1,0,0) Line 3
                lLine++;
                lL000[2] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'refdir'" + ",(" + "1" + "," + "0" + "," + "0" + "));");
                _sListLines.Add("=DIRECTION(" + @"'refdir'" + ",(" + "1" + "," + "0" + "," + "0" + "));");

                // AXIS2_PLACEMENT_3D Line 4
                lLine++;
                sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('MCS',#" + lL000[0].ToString() + ",#" + lL000[1].ToString() + ",#" + lL000[2].ToString() + ");");
                sListLineNumbers.Add("#" + lLine.ToString());
                _sListLines.Add("=AXIS2_PLACEMENT_3D('MCS',#Line-3#,#Line-2#,#Line-1#);");

                // *********
            }

            // MCS vorhanden
            if (oListMCS.Count == 1)
            {
                // Like the other writers, every line also goes to _sListLines, so the "#Line-k#"
                // references of the placement find the point and the directions in the assembly.
                long[] lL000 = new long[3];

                // MCS:
                // *********
                string[] sOriginCoord = new string[3];

                // Inventor returns lengths in centimetres, so the factor 10 gives millimetres; for
                // example X = 1.25 cm is written as 12.5. The comma replace keeps a locale with a
                // decimal comma from producing "12,5", which would split the STEP parameter list.
                sOriginCoord[0] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.X * 10, 6)).Replace(",", ".");
                sOriginCoord[1] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.Y * 10, 6)).Replace(",", ".");
                sOriginCoord[2] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.Z * 10, 6)).Replace(",", ".");

                // CARTESIAN_POINT Line 1
                lLine++;
                lL000[0] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");
                _sListLines.Add("=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");

                UnitVector UnitVectorZ = oListMCS[0].ZAxis.Line.Direction;
                string[] sZAxisCoord = new string[3];

                sZAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorZ.X, 9)).Replace(",", ".");
                sZAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorZ.Y, 9)).Replace(",", ".");
                sZAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorZ.Z, 9)).Replace(",", ".");

                // DIRECTION Z/Axis (0,0,1) Line 2
                lLine++;
                lL000[1] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");
                _sListLines.Add("=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");

                UnitVector UnitVectorX = oListMCS[0].XAxis.Line.Direction;
                string[] sXAxisCoord = new string[3];

                sXAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorX.X, 9)).Replace(",", ".");
                sXAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorX.Y, 9)).Replace(",", ".");
                sXAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorX.Z, 9)).Replace(",", ".");

                // DIRECTION X/Axis (1,0,0) Line 3
                lLine++;
                lL000[2] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");
                _sListLines.Add("=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");

                // AXIS2_PLACEMENT_3D                                                   // Line 4
                lLine++;
                sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('MCS',#" + lL000[0].ToString() + ",#" + lL000[1].ToString() + ",#" + lL000[2].ToString() + ");");
                sListLineNumbers.Add("#" + lLine.ToString());
                _sListLines.Add("=AXIS2_PLACEMENT_3D('MCS',#Line-3#,#Line-2#,#Line-1#);");

                // *********
            }

            // Mehr als 1 MCS vorhanden 
            if (oListMCS.Count > 1)
            {
                // Alle MCS mit gleicher Z-ACHSE und einem Abstand < 0.01 mm = 1 CWS
                int CWS = 0;
                int iSuf = 0;
                // bDone marks the systems already written, so every system is written once; the
                // UCS visibility in the document is left as it is.
                bool[] bDone = new bool[oListMCS.Count];
                for (int i = 0; i < oListMCS.Count; i++)
                {
                    if (!bDone[i])            // nur noch für MCS die noch nicht geschrieben sind
                    {
                        CWS = CWS + 1;
                        iSuf = 1;

                        writeCWS(lLine, CWS, iSuf, oListMCS[i], "MCS");
                        bDone[i] = true;
                        // writeCWS always takes four entity numbers, so the counter moves on by 4
                        // after each call.
                        lLine = lLine + 4;

                        UserCoordinateSystem oUCS = oListMCS[i];

                        // k starts at i, but entry i is already written, so only later systems are
                        // checked. A later system joins the group if its Z axis is within 0.01 rad
                        // of the first system's Z axis and its origin lies within 0.001 cm of that
                        // system's XY plane, that is, it is coplanar.
                        for (int k = i; k < oListMCS.Count; k++)
                        {
                            if (!bDone[k])
                            {
                                // AngleTo returns radians, so 0.01 is about 0.57 degrees.
                                if (oUCS.ZAxis.Line.Direction.AngleTo(oListMCS[k].ZAxis.Line.Direction) < 0.01)
                                {
                                    try
                                    {
                                        /* ------- Variante MinDist  pro Achse */
                                        MeasureTools oMT = _oApp.MeasureTools;

                                        object oDummyPt = null;
                                        double dMinDist = oMT.GetMinimumDistance(oUCS.XYPlane.Plane, oListMCS[k].Origin.Point,
                                           InferredTypeEnum.kInferredPoint, InferredTypeEnum.kInferredPoint, ref oDummyPt);

                                        // Inventor distances are in centimetres, so 0.001 is 0.01
                                        // mm, as the group rule above states.
                                        if (dMinDist < 0.001)
                                        {
                                            iSuf = iSuf + 1;
                                            writeCWS(lLine, CWS, iSuf, oListMCS[k], "MCS");
                                            lLine = lLine + 4;

                                            bDone[k] = true;
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                    }
                }
            }
            
            return lLine;                                   // Original line_number + x
        }

        private long addCSW (long lLineNo, string sUcsName)
        {
            long lLine = lLineNo;
            // getNumUCS fills oListMCS with the systems of this type name. A count of zero writes
            // nothing, so a missing "CSW" adds no entities.
            getNumUCS(sUcsName);

            // MCS vorhanden
            if (oListMCS.Count == 1)
            {
                long[] lL000 = new long[3];

                // CSW:
                // *********
                string[] sOriginCoord = new string[3];

                sOriginCoord[0] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.X * 10, 6)).Replace(",", ".");
                sOriginCoord[1] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.Y * 10, 6)).Replace(",", ".");
                sOriginCoord[2] = Convert.ToString(Math.Round(oListMCS[0].Origin.Point.Z * 10, 6)).Replace(",", ".");

                // CARTESIAN_POINT Line 1
                lLine++;
                lL000[0] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");
                _sListLines.Add("=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");

                UnitVector UnitVectorZ = oListMCS[0].ZAxis.Line.Direction;
                string[] sZAxisCoord = new string[3];

                sZAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorZ.X, 9)).Replace(",", ".");
                sZAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorZ.Y, 9)).Replace(",", ".");
                sZAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorZ.Z, 9)).Replace(",", ".");

                // DIRECTION Z/Axis (0,0,1) Line 2
                lLine++;
                lL000[1] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");
                _sListLines.Add("=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");

                UnitVector UnitVectorX = oListMCS[0].XAxis.Line.Direction;
                string[] sXAxisCoord = new string[3];

                sXAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorX.X, 9)).Replace(",", ".");
                sXAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorX.Y, 9)).Replace(",", ".");
                sXAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorX.Z, 9)).Replace(",", ".");

                // DIRECTION X/Axis (1,0,0) Line 3
                lLine++;
                lL000[2] = lLine;
                sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");
                _sListLines.Add("=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");

                // AXIS2_PLACEMENT_3D                                                   // Line 4
                lLine++;
                sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('" + sUcsName + "',#" + lL000[0].ToString() + ",#" + lL000[1].ToString() + ",#" + lL000[2].ToString() + ");");
                sListLineNumbers.Add("#" + lLine.ToString());
                _sListLines.Add("=AXIS2_PLACEMENT_3D('" + sUcsName + "',#Line-3#,#Line-2#,#Line-1#);");
            }

            // Mehr als 1 MCS vorhanden 
            if (oListMCS.Count > 1)
            {
                // Alle MCS mit gleicher Z-ACHSE und einem Abstand < 0.01 mm = 1 CWS
                int CWS = 0;
                int iSuf = 0;
                bool[] bDone = new bool[oListMCS.Count];

                for (int i = 0; i < oListMCS.Count; i++)
                {
                    if (!bDone[i])            // nur noch für MCS die noch nicht geschrieben sind
                    {
                        CWS = CWS + 1;
                        iSuf = 1;

                        writeCWS(lLine, CWS, iSuf, oListMCS[i], sUcsName);
                        bDone[i] = true;
                        lLine = lLine + 4;

                        UserCoordinateSystem oUCS = oListMCS[i];

                        for (int k = i; k < oListMCS.Count; k++)
                        {
                            if (!bDone[k])
                            {
                                if (oUCS.ZAxis.Line.Direction.AngleTo(oListMCS[k].ZAxis.Line.Direction) < 0.01)
                                {
                                    try
                                    {
                                        /* ------- Variante MinDist  pro Achse */
                                        MeasureTools oMT = _oApp.MeasureTools;

                                        object oDummyPt = null;
                                        double dMinDist = oMT.GetMinimumDistance(oUCS.XYPlane.Plane, oListMCS[k].Origin.Point,
                                           InferredTypeEnum.kInferredPoint, InferredTypeEnum.kInferredPoint, ref oDummyPt);

                                        if (dMinDist < 0.001)
                                        {
                                            iSuf = iSuf + 1;
                                            writeCWS(lLine, CWS, iSuf, oListMCS[k], sUcsName);
                                            lLine = lLine + 4;

                                            bDone[k] = true;
                                        }
                                    }
                                    catch
                                    { }

                                }
                            }
                        }
                    }
                }
            }

            return lLine;                                   // Original line_number + x
        }

        private void getNumUCS (string sUCSname)
        {
            oListMCS = new List<UserCoordinateSystem>();

            for (int i = 0; i < oListUCS.Count; i++)
            {
                // AttributeSets[1][1] is taken as the UCS type name ("PCS", "MCS", "CSW" or any
                // other text). Only UCS that carry the marker attribute set reach oListUCS, so
                // this indexing relies on getUCS having filtered them.
                if (oListUCS[i].AttributeSets[1][1].Value.ToString() == sUCSname)
                    oListMCS.Add(oListUCS[i]);
            }
        }

        private void writeCWS(long iLineNo, int iPre, int iSuf, UserCoordinateSystem oUcs, string sUcsName)
        {
            long lLine = iLineNo;

            // CARTESIAN_POINT Line 1
            string[] sOriginCoord = new string[3];

            sOriginCoord[0] = Convert.ToString(Math.Round(oUcs.Origin.Point.X * 10, 6)).Replace(",", ".");
            sOriginCoord[1] = Convert.ToString(Math.Round(oUcs.Origin.Point.Y * 10, 6)).Replace(",", ".");
            sOriginCoord[2] = Convert.ToString(Math.Round(oUcs.Origin.Point.Z * 10, 6)).Replace(",", ".");

            lLine++;
            sW.WriteLine("#" + lLine.ToString() + "=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");
            _sListLines.Add("=CARTESIAN_POINT('',(" + sOriginCoord[0] + "," + sOriginCoord[1] + "," + sOriginCoord[2] + "));");
            // DIRECTION Z/Axis (0,0,1) Line 2

            UnitVector UnitVectorZ = oUcs.ZAxis.Line.Direction;
            string[] sZAxisCoord = new string[3];

            sZAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorZ.X, 9)).Replace(",", ".");
            sZAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorZ.Y, 9)).Replace(",", ".");
            sZAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorZ.Z, 9)).Replace(",", ".");

            // DIRECTION Z/Axis (0,0,1)                                             // Line 2
            lLine++;
            sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");
            _sListLines.Add("=DIRECTION(" + @"'axis'" + ",(" + sZAxisCoord[0] + "," + sZAxisCoord[1] + "," + sZAxisCoord[2] + "));");

            UnitVector UnitVectorX = oUcs.XAxis.Line.Direction;
            string[] sXAxisCoord = new string[3];

            // The X direction is rounded to 12 places here, but the other writers use 9.
            sXAxisCoord[0] = Convert.ToString(Math.Round(UnitVectorX.X, 12)).Replace(",", ".");
            sXAxisCoord[1] = Convert.ToString(Math.Round(UnitVectorX.Y, 12)).Replace(",", ".");
            sXAxisCoord[2] = Convert.ToString(Math.Round(UnitVectorX.Z, 12)).Replace(",", ".");

            // DIRECTION X/Axis (1,0,0)                                             // Line 3
            lLine++;
            sW.WriteLine("#" + lLine.ToString() + "=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");
            _sListLines.Add("=DIRECTION(" + @"'refdir'" + ",(" + sXAxisCoord[0] + "," + sXAxisCoord[1] + "," + sXAxisCoord[2] + "));");

            // AXIS2_PLACEMENT_3D                                                   // Line 4
            lLine++;
            // Only a single marked UCS in the whole part gives the plain name. Otherwise the name
            // becomes type plus group and index, for example "MCS2_3" for the third system in the
            // second coplanar group.
            if (oListUCS.Count == 1)
            {
                // Back-references are taken from the counter, because the four entities are always
                // written in order: point, axis, refdir, placement.
                sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('" + sUcsName + "',#" + Convert.ToString(lLine - 3) + ",#" + Convert.ToString(lLine - 2) + ",#" + Convert.ToString(lLine - 1) + ");");
                sListLineNumbers.Add("#" + lLine.ToString());
                _sListLines.Add("=AXIS2_PLACEMENT_3D('" + sUcsName + "',#Line-3#,#Line-2#,#Line-1#);");
            }
            else
            {
                sW.WriteLine("#" + lLine.ToString() + "=AXIS2_PLACEMENT_3D('" + sUcsName + iPre.ToString() + "_" + iSuf.ToString() + "',#" + Convert.ToString(lLine - 3) + ",#" + Convert.ToString(lLine - 2) + ",#" + Convert.ToString(lLine - 1) + ");");
                sListLineNumbers.Add("#" + lLine.ToString());
                _sListLines.Add("=AXIS2_PLACEMENT_3D('" + sUcsName + iPre.ToString() + "_" + iSuf.ToString() + "',#Line-3#,#Line-2#,#Line-1#);");
            }

        }

        internal void _writeAssy (string sAssyStepName, List<string> sListEntries)
        {
            StreamReader sRd = new StreamReader(sAssyStepName, System.Text.Encoding.Default);
            sW = new StreamWriter(sAssyStepName.Replace("_tmp.stp", ".stp"), false, System.Text.Encoding.Default);

            // This is overwritten by the last "#n=" line before the end marker. The new entries
            // are numbered on from that value.
            long lLineNo = 1;                                       // wird durch Asslesen intial gesetzt
            string sCheck = "";
            bool bCheck = true;

            while (!sRd.EndOfStream)                                // Für jede Zeile im Stream
            {
                string sInput = sRd.ReadLine();                     // Ausgabe Originaldatei

                // Unlike the part path, this copies every ENDSEC. Only the END line triggers the
                // insert, so the entries are written after the DATA section's own ENDSEC, and
                // another ENDSEC is then written; writeAssyUCSinfo drops the first one.
                if (sInput != "END-" + sCheck)                      // Alle Lines außer END-ISO....
                {
                    if (bCheck)
                    {
                        sCheck = sInput;                            // "ISO-10303-21;"
                        bCheck = false;
                    }
                    // The suffix "_DIN4003" is removed from quoted names on every copied line.
                    sW.WriteLine(sInput.Replace("_DIN4003'", "'"));                           // Ausgabe von "ISO-10303-21;" ... "DATA;"

                    if (sInput.StartsWith("#"))                     // Check ob eine Line-Nummer zug.
                    {
                        long lL = getNumber(sInput);                // Line number ermitteln
                        if (lL > 0) lLineNo = lL;
                    }
                }
                else                                                // Line_number and "END-ISO...."
                {
                    for (int n = 0; n < sListEntries.Count; n++)
                    {
                        if (sListEntries[n].Contains("#Line-"))
                        {
                            // Entry n is written as #(lLineNo + 1 + n), and "#Line-i#" refers to the
                            // entry i places earlier. For example, with lLineNo = 500 and a
                            // placement at n = 3, #Line-3# becomes #501, #Line-2# becomes #502 and
                            // #Line-1# becomes #503. Offsets of 10 or more are not replaced.
                            for (int i = 1; i < 10; i++)
                                sListEntries[n] = sListEntries[n].Replace("#Line-" + i.ToString() + "#", "#" + Convert.ToString(lLineNo + 1 + n - i));
                        }

                        sW.WriteLine("#" + Convert.ToString(lLineNo + 1 + n) + sListEntries[n]);
                    }

                    sW.WriteLine("ENDSEC;");                    //  ENDSEC
                    sW.WriteLine("END-" + sCheck);              //  "END-ISO...."
                    break;
                }
            }

            sRd.Close();
            sRd = null;

            sW.Flush();
            sW.Close();
            sW = null;

            writeAssyUCSinfo(sAssyStepName.Replace("_tmp.stp", ".stp"));
            File.Delete(sAssyStepName);
        }
        private void writeAssyUCSinfo(string sStepFileName)
        {
            int iPartNumber = 0;
            List<int> iPartList = new List<int>();
            sListLineNumbers = new List<string>();

            bool bPartWithCsw = false;

            #region schreibe Text-Datei_001
            // this is a bit tricky: we need to know how many parts are in the assembly step file 
            // and on which of these parts is an UCS, as we need this information to extend the 9040 eintry line by those new #line_no
            // So first, create an additional file where we a) count the numbers of parts where we found an "AXIS2_PLACEMENT_3D" so when we get to the 
            // "END..." or "ENDSEC" and we have collected og all the new UCS from this assembley, we can add then to the "ADVANCED_BREP_SHAPE_REPRESENTATION" line

            string sFile001 = sStepFileName.Replace(".stp", "_001.stp");
            sW = new StreamWriter(sFile001, false, System.Text.Encoding.Default);

            StreamReader sRd = new StreamReader(sStepFileName, System.Text.Encoding.Default);

            while (!sRd.EndOfStream)                                // Für jede Zeile im Stream
            {
                string sInput = sRd.ReadLine();                     // Ausgabe Originaldatei

                // An ENDSEC followed by the first COORDINATE_SYSTEM_PARENT line (the entries
                // _writeAssy wrote after DATA) marks where placement collection starts. Both the
                // ENDSEC and the line after it are handled as a pair, which is why the next line is
                // read here.
                if (!sInput.StartsWith("ENDSEC"))
                {
                    sW.WriteLine(sInput);
                    if (bPartWithCsw)
                    {
                        // From this point on, each COORDINATE_SYSTEM_PARENT line starts a new part
                        // number. Each placement found is tagged with the part number current at
                        // that moment.
                        if (sInput.Contains("COORDINATE_SYSTEM_PARENT"))
                            iPartNumber++;

                        if (sInput.Contains("AXIS2_PLACEMENT_3D"))
                        {
                            string[] sLine = sInput.Split(Convert.ToChar("="));
                            sListLineNumbers.Add(sLine[0]);
                            iPartList.Add(iPartNumber);
                        }
                    }
                }
                else
                {
                    string s02 = sRd.ReadLine();                    // Rest der Zeile einlesen

                    if (s02.Contains("COORDINATE_SYSTEM_PARENT"))
                    {
                        bPartWithCsw = true;                        // mindestens eine Kontur mit CSW vorhanden -> schneidet wenn erstes Vorkommen "COORDINATE_SYSTEM_PARENT"
                        iPartNumber++;                              // this line starts part 1
                        // The ENDSEC before the first COORDINATE_SYSTEM_PARENT line is dropped, so
                        // the entries stand inside DATA; that line is kept.
                        sW.WriteLine(s02);
                    }

                    else
                    {
                        sW.WriteLine(sInput); // "ENDSEC"
                        sW.WriteLine(s02); // "END-ISO...."
                    }
                }
            }

            sRd.Close();
            sRd = null;

            sW.Flush();
            sW.Close();
            sW = null;

            #endregion

            // ---

            #region schreibe Text-Datei_002
            // now we need to open the new generated file and append the new #line_no like "#9999" to the "ADVANCED_BREP_SHAPE_REPRESENTATION" line. append it only to those lines (#Part Numbers) that we found before.
            string sFile002 = sStepFileName.Replace(".stp", "_002.stp");
            sW = new StreamWriter(sFile002, false, System.Text.Encoding.Default);

            sRd = new StreamReader(sStepFileName.Replace(".stp", "_001.stp"), System.Text.Encoding.Default);

            int iLineCount = 0;

            while (!sRd.EndOfStream)                                // Für jede Zeile im Stream
            {
                string sInput = sRd.ReadLine();                     // Ausgabe Originaldatei
                if (sInput.Contains("ADVANCED_BREP_SHAPE_REPRESENTATION"))
                {
                    // The n-th brep representation line receives the placements tagged with part
                    // number n. This depends on brep lines and COORDINATE_SYSTEM_PARENT lines
                    // appearing in the same order and the same count.
                    iLineCount++;
                    Debug.Print(sInput);                                // Zeile ob ADVANCED_BREP_SHAPE_REPRESENTATION
                    string[] sLineInfo = sInput.Split(Convert.ToChar(","));
                    // As in writeUCSinfo, the item list may span several fields.
                    int iEnd = 1;
                    while (!sLineInfo[iEnd].Contains(")")) sLineInfo[1] = sLineInfo[1] + "," + sLineInfo[++iEnd];

                    string sLine = (sLineInfo[1].Replace(")", ""));

                    for (int s = 0; s < sListLineNumbers.Count; s++)
                    {
                        if (iPartList[s] == iLineCount)
                        {
                            sLine = sLine + "," + (sListLineNumbers[s]);
                        }
                    }
                    sLine = sLine + ")";

                    string sLines = sLineInfo[0] + "," + sLine;

                    for (int i = iEnd + 1; i < sLineInfo.Length; i++)
                    {
                        sLines = sLines + "," + sLineInfo[i];
                    }

                    sW.WriteLine(sLines);
                }
                else
                {
                    sW.WriteLine(sInput);
                }
            }

            sW.Flush();
            sW.Close();
            sW = null;

            sRd.Close();
            sRd = null;
            #endregion

            // ---

            #region löschen
            // now, delete all the "temp" step-files
            File.Delete(sStepFileName);                             // Delete complete temp step-file
            // The original file is deleted first, so a failure between these steps leaves only the
            // "_002" file.
            File.Copy(sFile002, sStepFileName);                     // Copy final step-file with new UCS-objects to file
            File.Delete(sStepFileName.Replace(".stp", "_001.stp"));   // Delete "*_001.stp"
            File.Delete(sStepFileName.Replace(".stp", "_002.stp"));   // Delete "*_002.stp"
            #endregion
        }
    }
}
