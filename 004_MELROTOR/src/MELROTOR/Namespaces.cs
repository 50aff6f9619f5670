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

namespace DataExchanger
{
}

namespace MELROTOR.Code
{
}

namespace MELROTOR.CommonTool
{
}
