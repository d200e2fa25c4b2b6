// Reference build only (see ShellPart.csproj here): inside namespace Inventor this name wins over
// System.Runtime.InteropServices.TypeIdentifierAttribute, so the host API types compile as plain interfaces.
namespace Inventor
{
    class TypeIdentifierAttribute : System.Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}
