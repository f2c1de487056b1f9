namespace InfraStructureComponent
{
	public enum eBSTYPE
	{
		BS,
		BSE32,
		MBS,
		UBS,
		NTRX,
		BSE3,
		BSE32L,
		UNKNOWN
	}

	public enum eBSGENERATION
	{
		IS3,
		IS2
	}

	/// <summary>
	/// Marks a device that sits behind the connection, such as the base station.
	/// </summary>
	public interface IsSubDevice
	{
	}
}
