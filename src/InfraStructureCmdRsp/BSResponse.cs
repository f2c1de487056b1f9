/*
 * Declares an empty public response class with no members of its own.
 */
using Microsoft.VisualBasic;

namespace InfraStructureCmdRsp
{
public class BSResponse
{

}





}
