using System.Data;

namespace SLS
{
	/// <summary>
	/// The DataSet that mainForm's bindingSource1 is bound to.
	/// </summary>
	public class slsDataSet : DataSet
	{
	}
}
