/*
 * Hands out numeric ids from two static counters under one lock. CreateMagic yields even values
 * starting at 4, and CreateRepMagic yields odd values starting at 3. Each counter resets to its
 * start value (2 or 1) when it reaches the limit, so the two counters never produce the same
 * value.
 */
namespace RepGestionBase.Replication
{
	public sealed class MagicNumber
	{
		public readonly uint Magic;

		/// <summary>Valeur d'un champ magique sans valeur (NULL).</summary>
		public const string NullMagic = "%nil%";

		private MagicNumber()
		{
		}

		internal MagicNumber(uint Magic)
		{
			this.Magic = Magic;
		}

		public static MagicNumber CreateMagic()
		{
			lock (ObjSync)
			{
				MaxMagic += 2;
				if (MaxMagic >= 268435455)
					MaxMagic = 2;
				return new MagicNumber(MaxMagic);
			}
		}

		public static MagicNumber CreateRepMagic()
		{
			lock (ObjSync)
			{
				RepMaxMagic += 2;
				if (RepMaxMagic >= 268435455)
					RepMaxMagic = 1;
				return new MagicNumber(RepMaxMagic);
			}
		}

		public static MagicNumber CreateMagic(uint Magic)
		{
			return new MagicNumber(Magic);
		}

		private static uint MaxMagic = 2;
		private static uint RepMaxMagic = 1;
		private static readonly object ObjSync = new object();
	}
}
