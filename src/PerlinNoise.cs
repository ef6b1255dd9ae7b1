// The game's 2D gradient (Perlin) noise, used by FractalNoise for its octaves.
public class PerlinNoise
{
	private const int SIZE = 256;

	private static readonly float[] GRAD_X = { 1f, -1f, 1f, -1f, 1f, -1f, 0f, 0f };
	private static readonly float[] GRAD_Y = { 1f, 1f, -1f, -1f, 0f, 0f, 1f, -1f };

	private int[] m_perm;

	public PerlinNoise()
	{
		int[] p = new int[SIZE];
		for (int i = 0; i < SIZE; i++)
		{
			p[i] = i;
		}

		// fixed shuffle (linear congruential generator), so every instance gives the same noise
		uint seed = 12345;
		for (int i = SIZE - 1; i > 0; i--)
		{
			seed = seed * 1664525 + 1013904223;
			int j = (int)((seed >> 8) % (uint)(i + 1));
			int tmp = p[i];
			p[i] = p[j];
			p[j] = tmp;
		}

		m_perm = new int[SIZE * 2];
		for (int i = 0; i < SIZE * 2; i++)
		{
			m_perm[i] = p[i & (SIZE - 1)];
		}
	}

	// Noise in about -1..1, 0 at every integer grid point
	public float Noise2D(float x, float y)
	{
		int x0 = (int)System.Math.Floor(x);
		int y0 = (int)System.Math.Floor(y);
		float fx = x - x0;
		float fy = y - y0;
		int ix = x0 & (SIZE - 1);
		int iy = y0 & (SIZE - 1);

		float n00 = Gradient(m_perm[m_perm[ix] + iy], fx, fy);
		float n10 = Gradient(m_perm[m_perm[ix + 1] + iy], fx - 1.0f, fy);
		float n01 = Gradient(m_perm[m_perm[ix] + iy + 1], fx, fy - 1.0f);
		float n11 = Gradient(m_perm[m_perm[ix + 1] + iy + 1], fx - 1.0f, fy - 1.0f);

		float u = Fade(fx);
		float v = Fade(fy);

		float nx0 = n00 + u * (n10 - n00);
		float nx1 = n01 + u * (n11 - n01);

		return nx0 + v * (nx1 - nx0);
	}

	private static float Gradient(int hash, float dx, float dy)
	{
		return GRAD_X[hash & 7] * dx + GRAD_Y[hash & 7] * dy;
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6.0f - 15.0f) + 10.0f);
	}
}
