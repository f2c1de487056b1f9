/*
 * Declares an empty internal parameters class with no fields or methods.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
internal class clsBSParameters
{

}





}
