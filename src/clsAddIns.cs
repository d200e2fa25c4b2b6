using System;
using System.IO;
using System.Xml.Linq;

namespace ShellPart
{
    /// <summary>
    /// Switches the other add-ins of the application off while a wizard is open and on again when
    /// it closes. The ClientIds of those switched off are kept in the XML file beside the add-in.
    /// </summary>
    class clsAddIns
    {
        internal void toggleAddIns(Inventor.Application oApp, bool bOn, string sXmlPathAndName, string sAddInGUID)
        {
            if (!bOn)
            {
                XElement oList = new XElement("AddIns");
                foreach (Inventor.ApplicationAddIn oAddIn in oApp.ApplicationAddIns)
                {
                    // This add-in itself stays active: it runs the wizard.
                    if (!oAddIn.Activated || string.Equals(oAddIn.ClientId, sAddInGUID, StringComparison.OrdinalIgnoreCase))
                        continue;
                    oAddIn.Deactivate();
                    oList.Add(new XElement("AddIn", oAddIn.ClientId));
                }
                oList.Save(sXmlPathAndName);
            }
            else if (File.Exists(sXmlPathAndName))
            {
                foreach (XElement oID in XElement.Load(sXmlPathAndName).Elements("AddIn"))
                    oApp.ApplicationAddIns[oID.Value].Activate();
            }
        }
    }
}
