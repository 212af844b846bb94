/*
 * Counts time up from zero, or down from a maximum to zero, adding Time.deltaTime each frame while
 * active. Iniciar sets the direction and start value, Pausar stops and resumes, and Resetar
 * returns to the start value. Completou reports when a countdown has reached zero.
 */
using UnityEngine;

public class Timers : MonoBehaviour {
	
	private	float	tempoAtual = 0;
	
	private	float	tempoQuandoComecou = 0;
	private	float	tempoMaximo = 0;
	
	private	bool	crescente;	//senao é decrescente
	private	bool	chegouFinal;
	private	bool	ativado;
	
	void	Awake()
	{
		ativado = false;
		chegouFinal = false;
		crescente = true;
		
		tempoAtual = 0;
		tempoQuandoComecou = 0;
		tempoMaximo = 0;
	}
	//--------------------------------------------
	void	Update()
	{
		if(ativado)
		{
			// Counting up has no ceiling; tempoMaximo only sets the countdown's starting value.
			if(crescente)
			{
				tempoAtual += Time.deltaTime;
			}
			else
			{
				tempoAtual -= Time.deltaTime;
				// Clamped to 0 and flagged; the clamp repeats on every later frame, so the value
				// stays at 0 until reset.
				if(tempoAtual<0)
				{
					tempoAtual = 0;
					chegouFinal = true;
				}
			}
			
		}
	}
	//--------------------------------------------
	public	void	Iniciar(bool _crescente,float _tempoMaximo)
	{
		ativado = true;
		chegouFinal = false;
		crescente = _crescente;
		tempoMaximo = _tempoMaximo;
		tempoQuandoComecou = Time.time;
		
		if(crescente)
		{
			tempoAtual = 0;
		}
		else
		{
			tempoAtual = tempoMaximo;
		}
	}
	//--------------------------------------------
	public	void	Pausar(bool pausar)
	{
		
		if(pausar)
		{
			ativado = false;
			
		}
		else
		{
			ativado = true;
		}
	}
	//--------------------------------------------
	public	float	Tempo()
	{
		return tempoAtual;
	}
	//--------------------------------------------
	public	string	TempoString(SimpleTimeFormat formato)
	{
		// Formats through Utils.SecondsToString; for example, 125.0 with _00m_00s gives "02m 05s".
		return Utils.SecondsToString(tempoAtual,formato);
	}
	//--------------------------------------------
	public	void	Resetar()
	{
		if(crescente)
		{
			tempoAtual = 0;
		}
		else
		{
			tempoAtual = tempoMaximo;
		}
		chegouFinal = false;
		
		tempoQuandoComecou = Time.time;
	}
	//--------------------------------------------
	public	bool	Completou()
	{
		return chegouFinal;
	}
	
	
}
