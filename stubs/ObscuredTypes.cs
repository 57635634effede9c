// Stand-in for the Anti-Cheat Toolkit's obscured types: plain values converting both ways.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		/// <summary>
		/// Plain here; the toolkit keeps the value encrypted in memory.
		/// </summary>
		int value;
		public static implicit operator ObscuredInt(int pValue) { return new ObscuredInt { value = pValue }; }
		public static implicit operator int(ObscuredInt pValue) { return pValue.value; }
		public override string ToString() { return value.ToString(); }
	}

	public sealed class ObscuredString
	{
		string value;
		public static implicit operator ObscuredString(string pValue) { return pValue == null ? null : new ObscuredString { value = pValue }; }
		public static implicit operator string(ObscuredString pValue) { return pValue?.value; }
		public override string ToString() { return value; }
	}
}
