/*
 * Returns the leading folders of a document's full path, cut at the first folder named exactly "0"
 * or at the file name, with a trailing backslash.
 */
using Inventor;
using System;

namespace ShellPart
{
    class clsInventorPath
    {
        #region get Workspace of CurrentÜPart
        internal string _getWorkspace(Inventor.Document oDoc)
        {
            string _sWorkSpacePath = "";
            string[] sHelp = oDoc.FullDocumentName.Split(Convert.ToChar("\\"));
            // For "C:\Proj\A\0\x.ipt" the result is "C:\Proj\A\"; for "C:\Proj\A\x.ipt" it is also
            // "C:\Proj\A\".
            for (int i = 0; i < 100 && i < sHelp.Length; i++)
            {
                if (i == 0)
                    _sWorkSpacePath = sHelp[i] + "\\";
                else
                {
                    if (sHelp[i] == "0")
                    {
                        break;
                    }
                    if (i == sHelp.Length - 1)
                    {
                        break;
                    }
                    _sWorkSpacePath = _sWorkSpacePath + sHelp[i] + "\\";
                }
            }          
            return _sWorkSpacePath;
        }
        #endregion
    }
}
