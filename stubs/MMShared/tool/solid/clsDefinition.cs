// The add-in's replacement for the maker's media library (OBREREN.MediaManagement.MMShared). It works against a
// catalogue folder: each SolidSTEP value names a help picture <catalogue>/HelpPics/<value>.png (see clsSolid.GetHelpPic).

namespace OBREREN.MediaManagement.MMShared.tool.solid
{
    public class clsDefinition
    {
        /// <summary>Wizard steps that have a help picture. The value's name is the picture's file name.</summary>
        public enum SolidSTEP
        {
            // Part wizard (frmShellPart, frmPrepare, frmDerive, frmCSW, frmPlane, frmiUCS)
            OrientTop,
            OrientRight,
            CheckColors,
            CheckCenter,
            eCenter,
            eZ,
            Step4,
            Step5,
            Step6,
            plane,
            CreateWorkPlane,
            Norm,
            STEP,
            NormSTEP,

            // Assembly wizard (frmShellAssy, frmAssyStructure, frmCSWAssy)
            SHELL_START,
            SHELL_ASSY,
            SHELL_SIMPLIFY,
            STAGING_ASSY,
            Union,
            UCSL,
            UCSR,
            COLORS,
        }
    }
}
