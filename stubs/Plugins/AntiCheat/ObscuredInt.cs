// Stand-in for the anti-cheat plug-in's ObscuredInt: a plain int wrapper, no obfuscation.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt
	{
		public int value;
		public static implicit operator ObscuredInt(int v) => new ObscuredInt { value = v };
		public static implicit operator int(ObscuredInt o) => o.value;
		public override string ToString() => value.ToString();
	}
}
