/*
 * Holds two double arrays, each sized from the static BiasCount at construction.
 */
namespace GppProxy
{
	public class MDGPSBiasInfo
	{
		public static int BiasCount = 16;

		public double[] dBiasL1;

		public double[] dBiasL2;

		public MDGPSBiasInfo()
		{
			dBiasL1 = new double[BiasCount];
			dBiasL2 = new double[BiasCount];
		}
	}
}
