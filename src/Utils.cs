/*
 * Scales GUI sizes from a reference resolution, formats seconds as text, and builds rectangles
 * that keep a texture's aspect ratio. Those rectangles can be centred, fitted inside the screen or
 * made to cover it. Start publishes the instance and copies widthDesejada and heightDesejada into
 * the static fields the scaling methods divide by. It also adds two Timers to this GameObject as
 * timer1 and timer2. The static members read the screen size at call time, so their results follow
 * resolution changes.
 */
using UnityEngine;

public class Utils : MonoBehaviour {
	
	public	GUISkin	guiSkin;
	
	/// <summary>
	/// Reference resolution that GUI values are authored for; it takes effect only when Start
	/// copies it.
	/// </summary>
	public	float	widthDesejada = 800f;
	public	float	heightDesejada = 450f;
	
	private	static	float	widthT;
	private	static	float	heightT;

	/// <summary>
	/// Null until Start runs; both Timers are components on this GameObject.
	/// </summary>
	public	static	Timers	timer1;
	public	static	Timers	timer2;
	
	private	static	Utils	instance;
	
	/// <summary>
	/// Reads the inspector skin through Instance, which is set in Start.
	/// </summary>
	public static GUISkin skinEspecial
	{
		get
		{
			return Instance.guiSkin;
		}
	}
	
	public static Utils Instance
	{
		get
		{
			return instance;
		}
	}
	
	void	Start()
	{
		instance = this;
		
		widthT	=	widthDesejada;
		heightT	=	heightDesejada;
		
		timer1	=	this.gameObject.AddComponent<Timers>();
		timer2	=	this.gameObject.AddComponent<Timers>();
		

	}

	/// <summary>
	/// The whole part of time (cut, not rounded) is split into hours, minutes
	/// and whole seconds, each padded to two digits. For example, 3725.4 gives totalInteiro 3725,
	/// horas 1, minutos 2 and segundos 5, so _00h_00m_00s returns "01h 02m 05s". The "ms" formats
	/// print the seconds with the fractional part kept.
	/// </summary>
	static	public	string	SecondsToString(float time,SimpleTimeFormat format)
	{
		int	totalInteiro,horas,minutos;
		float	segundosFloat,segundos,segundosComMilisegundos;
		
		string	segundosAux		=	string.Empty;
		string	horasAux		=	string.Empty;
		string	minutosAux		=	string.Empty;
		string	milisegundosTxt	=	string.Empty;
		
		string	total =	string.Empty;
		
		totalInteiro	=	(int)time;
		segundosFloat	=	time - totalInteiro;
		
		horas	=	totalInteiro/3600;
		minutos	=	(totalInteiro%3600)/60;
		segundos	=	totalInteiro-(horas*3600)-(minutos*60);
		segundosComMilisegundos	=	segundos + segundosFloat;
		
		//Horas
		if(horas<10)
			horasAux = "0"+System.Convert.ToString(horas);
		else
			horasAux = System.Convert.ToString(horas);
		
		
		//Minutos
		if(minutos<10)
			minutosAux = "0"+System.Convert.ToString(minutos);
		else
			minutosAux = System.Convert.ToString(minutos);
		
		//Segundos
		if(segundos<10)
			segundosAux = "0"+System.Convert.ToString(segundos);
		else
			segundosAux = System.Convert.ToString(segundos);
		
		//Segundos com milisegundos - 99s
		if(segundosComMilisegundos<10)
			milisegundosTxt = "0"+System.Convert.ToString(segundosComMilisegundos);
		else
			milisegundosTxt = System.Convert.ToString(segundosComMilisegundos);

		//HORAS:MINUTOS:MILIS
		if(format==SimpleTimeFormat._00h_00m_00ms)
		{
			total =  horasAux+"h "+minutosAux+"m "+milisegundosTxt+"s";
		}
		
		//HORAS:MINUTOS:SEGUNDOS
		if(format==SimpleTimeFormat._00h_00m_00s)
		{
			total = horasAux+"h "+minutosAux+"m "+segundosAux+"s";
		}
		
		//MINUTOS:MILIS
		if(format==SimpleTimeFormat._00m_00ms)
		{
			total = minutosAux+"m "+milisegundosTxt+"s";
		}
		
		//MINUTOS:SEGUNDOS
		if(format==SimpleTimeFormat._00m_00s)
		{
			total = minutosAux+"m "+segundosAux+"s";
		}
		
		//SEGUNDOS
		if(format==SimpleTimeFormat._00s)
		{
			// Shows only the seconds left after hours and minutes, unpadded, so 3725.4 gives "5s".
			total = segundos.ToString("F0")+"s";
		}	
		
		return total;
	}
	
	/// <summary>
	/// Maps a width authored at the reference width to the current screen: 100 at reference 800 on
	/// a 1600-wide screen gives 200. widthT is set in Utils.Start, so Start must have run first.
	/// </summary>
	static public	float	ScaleWidth(float width)
	{
		return width*Screen.width/widthT;
	}
	/// <summary>
	/// Same mapping for heights: 90 at reference 450 on a 900-high screen gives 180.
	/// </summary>
	static public	float	ScaleHeight(float height)
	{
		return height*Screen.height/heightT;
	}
	
	/// <summary>
	/// Keeps the aspect ratio of the style's normal background texture. With forceWidth the rect's
	/// width stays and its height becomes texHeight*width/texWidth; otherwise the height stays and
	/// the width is derived. For example, a 200x100 background with width 300 gives height 150. The
	/// position is copied unchanged.
	/// </summary>
	static	public	Rect	RectTamanhoCorreto(Rect rectOriginal,GUIStyle estiloUtilizado,bool forceWidth)//passando um rect e o estilo ele retorna, conforme for o parametro ForceWidth, um rect com a width definida e a height relativa a proporcao da width passada, ou a height, passado no rectOriginal, e a width relativa a proporcao da height
	{
		float	width1,height1;
		
		width1 = estiloUtilizado.normal.background.width;
		height1 = estiloUtilizado.normal.background.height;
		
		Rect	rectFinal = new Rect(0,0,0,0);
		
		if(forceWidth)
		{
			float	alturaNaProporcao = height1*rectOriginal.width/width1;
			
			rectFinal = new Rect(rectOriginal.x,rectOriginal.y,rectOriginal.width,alturaNaProporcao);
			
			return rectFinal;
		}
		else
		{
			float	larguraNaProporcao = width1*rectOriginal.height/height1;
			
			rectFinal = new Rect(rectOriginal.x,rectOriginal.y,larguraNaProporcao,rectOriginal.height);
			
			return rectFinal;
		}
	}
	/// <summary>
	/// Sizes the rect the same way, then places it by posicaoRelativa. Horizontal centring sets x
	/// to half the screen width minus half the rect width, vertical centring does the same for y,
	/// and an axis that is not centred keeps its original coordinate.
	/// </summary>
	static	public	Rect	RectTamanhoCorreto(Rect rectOriginal,GUIStyle estiloUtilizado,bool forceWidth,PosicoesRect posicaoRelativa)//passando um rect e o estilo ele retorna, conforme for o parametro ForceWidth, um rect com a width definida e a height relativa a proporcao da width passada, ou a height, passado no rectOriginal, e a width relativa a proporcao da height
	{
		float	width1,height1;
		
		width1 = estiloUtilizado.normal.background.width;
		height1 = estiloUtilizado.normal.background.height;
		
		float	alturaNaProporcao,larguraNaProporcao;
		alturaNaProporcao = larguraNaProporcao = 0;
		
		Rect	rectFinal = new Rect(0,0,0,0);
		
		if(forceWidth)
		{

			switch(posicaoRelativa)
			{
			case	PosicoesRect.centralizadoHorizontal:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				// Screen.width is an int, so Screen.width/2 is integer division: a 1025-wide
				// screen gives 512 before the float half-width is subtracted.
				rectFinal = new Rect((Screen.width/2)- rectOriginal.width/2,rectOriginal.y,rectOriginal.width,alturaNaProporcao);
				break;
			case	PosicoesRect.centralizadoVertical:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				rectFinal = new Rect(rectOriginal.x,(Screen.height/2)- alturaNaProporcao/2,rectOriginal.width,alturaNaProporcao);
				break;
			case	PosicoesRect.centralizadoHorizontalVertical:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				rectFinal = new Rect((Screen.width/2)-rectOriginal.width/2,(Screen.height/2)- alturaNaProporcao/2,rectOriginal.width,alturaNaProporcao);
				break;
			}
			
			return rectFinal;
		}
		else
		{
			switch(posicaoRelativa)
			{
			case	PosicoesRect.centralizadoHorizontal:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				rectFinal = new Rect((Screen.width/2)-larguraNaProporcao/2,rectOriginal.y,larguraNaProporcao,rectOriginal.height);
				break;
			case	PosicoesRect.centralizadoVertical:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				// With the height kept, y centres the original height, which is also the result's
				// height.
				rectFinal = new Rect(rectOriginal.x,(Screen.height/2)-(rectOriginal.height)/2,larguraNaProporcao,rectOriginal.height);
				break;
			case	PosicoesRect.centralizadoHorizontalVertical:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				rectFinal = new Rect((Screen.width/2)-larguraNaProporcao/2,(Screen.height/2)-(rectOriginal.height)/2,larguraNaProporcao,rectOriginal.height);
				break;
			}
			
			
			
			return rectFinal;
		}
	}
	
	/// <summary>
	/// Texture version of the aspect-ratio sizing, reading the image's own size instead of a style
	/// background.
	/// </summary>
	static	public	Rect	RectTamanhoCorreto(Rect rectOriginal,Texture2D imagem,bool forceWidth)//passando um rect e o estilo ele retorna, conforme for o parametro ForceWidth, um rect com a width definida e a height relativa a proporcao da width passada, ou a height, passado no rectOriginal, e a width relativa a proporcao da height
	{
		float	width1,height1;
		
		width1 = imagem.width;
		height1 = imagem.height;
		
		Rect	rectFinal = new Rect(0,0,0,0);
		
		if(forceWidth)
		{
			float	alturaNaProporcao = height1*rectOriginal.width/width1;
			
			rectFinal = new Rect(rectOriginal.x,rectOriginal.y,rectOriginal.width,alturaNaProporcao);
			
			return rectFinal;
		}
		else
		{
			float	larguraNaProporcao = width1*rectOriginal.height/height1;
			
			rectFinal = new Rect(rectOriginal.x,rectOriginal.y,larguraNaProporcao,rectOriginal.height);
			
			return rectFinal;
		}
	}
	/// <summary>
	/// Texture version of the centred sizing, with the same cases and arithmetic as the GUIStyle
	/// version.
	/// </summary>
	static	public	Rect	RectTamanhoCorreto(Rect rectOriginal,Texture2D imagem,bool forceWidth,PosicoesRect posicaoRelativa)//passando um rect e o estilo ele retorna, conforme for o parametro ForceWidth, um rect com a width definida e a height relativa a proporcao da width passada, ou a height, passado no rectOriginal, e a width relativa a proporcao da height
	{
		
		float	width1,height1;
		
		width1 = imagem.width;
		height1 = imagem.height;
		
		float	alturaNaProporcao,larguraNaProporcao;
		alturaNaProporcao = larguraNaProporcao = 0;
		
		Rect	rectFinal = new Rect(0,0,0,0);
		
		if(forceWidth)
		{

			switch(posicaoRelativa)
			{
			case	PosicoesRect.centralizadoHorizontal:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				rectFinal = new Rect((Screen.width/2)- rectOriginal.width/2,rectOriginal.y,rectOriginal.width,alturaNaProporcao);
				break;
			case	PosicoesRect.centralizadoVertical:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				rectFinal = new Rect(rectOriginal.x,(Screen.height/2)- alturaNaProporcao/2,rectOriginal.width,alturaNaProporcao);
				break;
			case	PosicoesRect.centralizadoHorizontalVertical:
				alturaNaProporcao = height1*rectOriginal.width/width1;
				rectFinal = new Rect((Screen.width/2)-rectOriginal.width/2,(Screen.height/2)- alturaNaProporcao/2,rectOriginal.width,alturaNaProporcao);
				break;
			}

			
			return rectFinal;
		}
		else
		{
			switch(posicaoRelativa)
			{
			case	PosicoesRect.centralizadoHorizontal:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				rectFinal = new Rect((Screen.width/2)-larguraNaProporcao/2,rectOriginal.y,larguraNaProporcao,rectOriginal.height);
				break;
			case	PosicoesRect.centralizadoVertical:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				rectFinal = new Rect(rectOriginal.x,(Screen.height/2)-(rectOriginal.height)/2,larguraNaProporcao,rectOriginal.height);
				break;
			case	PosicoesRect.centralizadoHorizontalVertical:
				larguraNaProporcao = width1*rectOriginal.height/height1;
				rectFinal = new Rect((Screen.width/2)-larguraNaProporcao/2,(Screen.height/2)-(rectOriginal.height)/2,larguraNaProporcao,rectOriginal.height);
				break;
			}
			
			
			
			return rectFinal;
		}
	}
	
	//=================================================
	static	public	Rect	RectTelaInteiraProporcionalSemCortar(Texture imagem)//passando um rect e o estilo ele retorna, um rect com a width e a height baseadas na width e na height da imagem sem ficar cortando a imagem, a imagem pode ficar achatada/esticada
	{
		
		
		float	screenRelacao = ( (float)Screen.width/(float)Screen.height );
		float	imagemRelacao = 0;
		
		if(imagem!=null)
			imagemRelacao = ( (float)imagem.width/(float)imagem.height );

		Rect	rectFinal = new Rect(0,0,0,0);
		
		float	larguraAux,alturaAux;
		larguraAux = alturaAux = 0;
		
		if(screenRelacao!=imagemRelacao)
		{
			if(imagemRelacao<1)
			{
				if(screenRelacao<1)
				{
					if(screenRelacao<imagemRelacao)
					{//a screen possui a width menor
						larguraAux = Screen.width;
						alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
						
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
					else
					{
						alturaAux = Screen.height;
						larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
				}
				else
				{
					//A imagem é mais alta que a tela, propor ela utilizando altura da tela
					alturaAux = Screen.height;
					larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
					
					rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
				}
			}
			else
			{
				if(screenRelacao<1)
				{
					//A imagem é mais baixa que a tela, propor ela utilizando largura da tela
					larguraAux = Screen.width;
					alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
					
					rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
				}
				else
				{
					if(screenRelacao>imagemRelacao)
					{//a screen possui a width maior
						alturaAux = Screen.height;
						larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
						
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
					else
					{
						larguraAux = Screen.width;
						alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
				}
			}
			
		}
		else
		{
			rectFinal = new Rect(0,0,Screen.width,Screen.height);
		}
		
		return	rectFinal;
	}
	
	/// <summary>
	/// Covers the whole screen, centred and keeping the image's aspect ratio, so the overflow on
	/// one axis falls off screen at a negative x or y. A relatively wider image takes the screen
	/// height; otherwise the image takes the screen width. For example, a 1600x900 screen and a
	/// 1000x1000 image give width 1600 and height 1600, so the rect is (0, -350, 1600, 1600).
	/// </summary>
	static	public	Rect	RectTelaInteiraProporcionalCortando(Texture imagem)//passando um rect e o estilo ele retorna, um rect com a width e a height baseadas na width e na height da imagem cortando caso for maior que a tela, e fora vão haver pedaços fora da tela
	{
		
		
		float	screenRelacao = ( (float)Screen.width/(float)Screen.height );
		float	imagemRelacao = 0;
		
		if(imagem!=null)
			imagemRelacao = ( (float)imagem.width/(float)imagem.height );
		
		Rect	rectFinal = new Rect(0,0,0,0);
		
		float	larguraAux,alturaAux;
		larguraAux = alturaAux = 0;
		
		if(screenRelacao!=imagemRelacao)
		{
			if(imagemRelacao<1)
			{
				if(screenRelacao<1)
				{
					if(screenRelacao<imagemRelacao)
					{//a screen possui a width menor
						alturaAux = Screen.height;
						larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
						
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
					else
					{
						larguraAux = Screen.width;
						alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
				}
				else
				{
					//A imagem é mais alta que a tela, propor ela utilizando largura da tela
					larguraAux = Screen.width;
					alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
					
					rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
				}
			}
			else
			{
				if(screenRelacao>=1)
				{
					if(screenRelacao>imagemRelacao)
					{//a screen possui a width maior
						larguraAux = Screen.width;
						alturaAux = larguraAux * ( (float)imagem.height/(float)imagem.width );
						
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
					else
					{
						alturaAux = Screen.height;
						larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
						rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
					}
				}
				else
				{
					alturaAux = Screen.height;
					larguraAux = alturaAux * ( (float)imagem.width/(float)imagem.height );
					rectFinal = new Rect( Screen.width/2 - larguraAux/2 , Screen.height/2 - alturaAux/2 ,larguraAux,alturaAux);
				}
			}
			
		}
		else
		{
			rectFinal = new Rect(0,0,Screen.width,Screen.height);
		}
		
		return	rectFinal;
	}
	
	//=================================================
	
	static	public	Texture2D	ImagemMelhorProporcaoTelaInteira(Texture2D[] imagens,bool paisagem)
	{
		float screenRelacao = ( (float)Screen.width/(float)Screen.height );
		float	menorDif = 100;
		int		posMelhorProp = 0;
		
		for(int i=0;i<imagens.Length;i++)
		{
			if(Mathf.Abs(((float)imagens[i].width/(float)imagens[i].height)-screenRelacao)<menorDif)
			{
				posMelhorProp = i;
				menorDif = Mathf.Abs(((float)imagens[i].width/(float)imagens[i].height)-screenRelacao);
			}
		}
		
		return 	imagens[posMelhorProp];
	}
}

/// <summary>
/// Centring choice for RectTamanhoCorreto: horizontal moves x, vertical moves y, and the combined
/// value moves both.
/// </summary>
public enum PosicoesRect {centralizadoHorizontal,centralizadoVertical,centralizadoHorizontalVertical};

/// <summary>
/// Layouts for SecondsToString; the "ms" forms show seconds with their fraction rather than
/// separate milliseconds.
/// </summary>
public enum SimpleTimeFormat {_00h_00m_00ms,_00h_00m_00s,_00m_00ms,_00m_00s,_00s};
