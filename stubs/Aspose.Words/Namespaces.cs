// Plain stand-in for the Aspose.Words document library: src/ imports the namespaces
// Aspose.Words.Drawing and Aspose.Words.Reporting but uses nothing from them. C# has no way to
// declare an empty namespace that the compiler keeps, so each holds one internal placeholder type.
namespace Aspose.Words.Drawing
{
    internal static class Placeholder { }
}

namespace Aspose.Words.Reporting
{
    internal static class Placeholder { }
}
