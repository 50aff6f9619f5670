// Namespaces named by using lines in this library that supply no type here.
namespace CMathAligorithm
{
}

namespace QUADATIA.Common
{
}

namespace QUADATIA.CSSystem
{
}

namespace QUADATIA.Libs
{
}
