// Namespaces that MELROTOR's files import with "using" but take nothing from.
namespace CSV
{
}

namespace ShpFileOperation
{
}

namespace HQC
{
}

namespace MELROTOR.Code
{
}

namespace MELROTOR.CommonTool
{
}
