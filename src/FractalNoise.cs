/*
 * Sums octaves of 2D Perlin noise, multiplying the coordinates by the lacunarity after each
 * octave. The constructor precomputes octave i's weight as lacunarity^(-i·spectralExponent).
 * Brownian motion adds the octaves directly, while the hybrid and ridged variants carry a weight
 * that can end the loop early once it falls to 0.001.
 */
using UnityEngine;

public class FractalNoise
{

	private PerlinNoise m_noise;
	private int m_numOctaves;
	private float m_lacunarity;
				
	private float[] m_spectralWeights;
			
	public FractalNoise( int numOctaves = 6, float spectralExponent = 0.9f, float lacunarity = 2.0f, PerlinNoise noise = null)
	{
		m_lacunarity = lacunarity;
		m_numOctaves = numOctaves;
			
		m_spectralWeights = new float[numOctaves + 1];
		for(int i=0; i<numOctaves + 1; i++)
		{
			// With the defaults, the weights are 2^(-0.9i): 1, about 0.536, 0.287 and so on. One
			// more entry than numOctaves is allocated.
			m_spectralWeights[i] = Mathf.Pow(lacunarity, -i * spectralExponent);
		}
			
		if(noise == null)
		{
			m_noise = new PerlinNoise();
		}
		else
		{
			m_noise = noise;
		}
	}
			
	public float BrownianMotion(float x, float y)
	{
		float result = 0;
		for(int i=0;i<m_numOctaves;i++)
		{
			result += m_noise.Noise2D(x,y) * m_spectralWeights[i];
			x *= m_lacunarity;
			y *= m_lacunarity;
		}
		
		return result;
	}
	
	public float HybridMultifractal(float x, float y, float offset = 0.7f, float gain = 1)
	{

        float result, weight, signal;
		
		signal = (m_noise.Noise2D(x,y) + offset) * m_spectralWeights[0];
		result = signal;
		weight = gain * signal;
		
		x *= m_lacunarity;
		y *= m_lacunarity;

		// Stops once weight is at most 0.001, so low-signal regions use fewer octaves. The weight
		// is capped at 1 on each pass.
		for( int i=1; weight > 0.001f && i < m_numOctaves; i++ )
		{
			if( weight > 1.0f ) weight = 1.0f;
			
			signal = (m_noise.Noise2D(x,y) + offset) * m_spectralWeights[i];
			weight *= signal;
			result += weight * signal;
			weight *= gain * signal;
			
			x *= m_lacunarity;
			y *= m_lacunarity;
		}
		
		return result;
	}
	
	public float RigdedMultifractal(float x, float y, float offset = 0.7f, float gain = 1)
	{
		float signal = m_noise.Noise2D(x,y);
		
		if( signal < 0.0f )
		{
			signal = -signal;
		}
		
		// Taking the absolute value, subtracting it from offset and squaring turns noise near zero
		// into a ridge peaking at offset², which is 0.49 with the default 0.7.
		signal = offset - signal;
		signal *= signal;
		
		float result = signal;
		float weight = 1;
		
		for( int i = 1; weight > 0.001f && i < m_numOctaves; i++ )
		{
			x *= m_lacunarity;
			y *= m_lacunarity;
			
			weight = Mathf.Clamp01(signal*gain);
			
			signal = m_noise.Noise2D(x,y);
			if( signal < 0.0f ) 
			{
				signal = -signal;
			}
			
			signal = offset - signal;
			signal *= signal;
			
			signal *= weight;
			result += signal * m_spectralWeights[i];
		}
		
		return result;
	}
	
}
