using oblaDor;
using Ixnovia.Strings;

using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace Ixnovia.Application.ELODatevCommunicator
{
}
