// Small working replacement for the numerics library (not served): a complex number and a discrete
// Fourier transform of any length, only what the plug-ins call.
using System;

namespace Meta.Numerics
{
	public struct Complex
	{
		public readonly double Re;
		public readonly double Im;

		public Complex(double re, double im)
		{
			Re = re;
			Im = im;
		}

		public static Complex operator +(Complex a, Complex b) { return new Complex(a.Re + b.Re, a.Im + b.Im); }
	}
}

namespace Meta.Numerics.SignalProcessing
{
	/// <summary>The sign of the exponent: Positive is X[k] = sum x[n] exp(+2 pi i k n / N).</summary>
	public enum FourierSign { Positive, Negative }

	/// <summary>None: the sums are not scaled.</summary>
	public enum FourierNormalization { None }

	/// <summary>A discrete Fourier transform of a fixed length, summed directly over a table of the N roots of unity.</summary>
	public class FourierTransformer
	{
		readonly int n;
		readonly double[] cos, sin;

		public FourierTransformer(int size, FourierSign sign, FourierNormalization normalization)
		{
			n = size;
			cos = new double[size];
			sin = new double[size];
			double s = sign == FourierSign.Positive ? 1 : -1;
			for (int m = 0; m < size; m++) {
				cos[m] = Math.Cos(2 * Math.PI * m / size);
				sin[m] = s * Math.Sin(2 * Math.PI * m / size);
			}
		}

		public Complex[] Transform(Complex[] x)
		{
			if (x.Length != n) throw new ArgumentException("the transformer is for " + n + " values, not " + x.Length);
			Complex[] r = new Complex[n];
			for (int k = 0; k < n; k++) {
				double re = 0, im = 0;
				for (int j = 0, m = 0; j < n; j++, m = (m + k) % n) {
					re += x[j].Re * cos[m] - x[j].Im * sin[m];
					im += x[j].Re * sin[m] + x[j].Im * cos[m];
				}
				r[k] = new Complex(re, im);
			}
			return r;
		}
	}
}
