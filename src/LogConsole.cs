/*
 * Keeps one persistent instance that records every Unity log message into a static list of at most
 * 500 entries and draws them with the immediate-mode GUI. While closed it shows only a toggle
 * button; while open it covers the screen and adds Clear Logs, a stack trace toggle and a
 * scrolling list of labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogConsole : MonoBehaviour
{
	//单例
	private static LogConsole m_instance;

	//日志信息
	private struct LogData 
	{
		public string m_log;
		public string m_stackTrace;
		public LogType m_type;
	};
	//日志集合
	private static List< LogData > m_logs = new List< LogData >();

	//是否显示
	private bool m_show;
	//是否显示堆栈信息
	private static bool m_showStackTrace = false;

	//滚动位置
	private Vector2 m_scrollPosition = Vector2.zero;

	/// <summary>
	/// The first instance wins; a later one removes only this component, not its GameObject, and
	/// keeps no callback.
	/// </summary>
	void Awake()
	{
		if (m_instance != null) {
			Destroy( this ) ; 
			return ;
		}
		
		m_instance = this;
		DontDestroyOnLoad( this );
	}
	
	void OnEnable()
	{
		// Captures every Debug log into m_logs while enabled; disabling clears the callback. A
		// duplicate that Awake removes leaves the callback alone.
		if ( m_instance == this )
			Application.RegisterLogCallback( HandleLog );
	}
	
	void OnDisable()
	{
		if ( m_instance == this )
			Application.RegisterLogCallback( null );
	}
	
	void OnGUI()
	{
		// Depth -1 draws this GUI in front of GUI with greater depth.
		GUI.depth = -1;
		int w = 100, h = 25;
		// Integer division gives font size 12 for the 25-pixel button height.
		GUI.skin.button.fontSize = h/2;

		
		if ( m_show == false) 
		{
			if ( GUILayout.Button( m_show ? "Hide Logs" : "Show Logs", GUILayout.MaxWidth(w), GUILayout.MaxHeight(h) ) ) 
			{
				m_show = !m_show;
			}
		} 
		else 
		{
			GUI.Box( new Rect( 0, 0, Screen.width, Screen.height ), GUIContent.none );
			

			GUILayout.BeginHorizontal();
			{
				if ( GUILayout.Button( m_show ? "Hide Logs" : "Show Logs", GUILayout.MaxWidth(w), GUILayout.MaxHeight(h) ) ) 
				{
					m_show = !m_show;
				}
				if ( GUILayout.Button( "Clear Logs",  GUILayout.MaxWidth(w), GUILayout.MaxHeight(h) ) ) 
				{
					m_logs.Clear();
				}
				
				m_showStackTrace = GUILayout.Toggle( m_showStackTrace, "Stack Trace", GUILayout.MaxHeight(h) );
			}
			GUILayout.EndHorizontal();
			
			if ( m_logs.Count > 0 ) 
			{
				m_scrollPosition = GUILayout.BeginScrollView( m_scrollPosition, GUILayout.MinWidth( Screen.width ) );
				
				foreach ( LogData data in m_logs ) 
				{
					if ( m_showStackTrace ) 
					{
						GUILayout.Label( data.m_log + data.m_stackTrace );
					} 
					else 
					{
						GUILayout.Label( data.m_log );
					}
				}
				GUILayout.EndScrollView();
			}
		}
	}

	void HandleLog( string log, string stackTrace, LogType type ) 
	{
		m_logs.Add( new LogData () 
		           { 
					m_log = log, 
					m_stackTrace = stackTrace, 
					m_type = type
					});
		// Once the 501st entry arrives, the oldest is dropped, so the list keeps the latest 500.
		if (m_logs.Count > 500) {
			m_logs.RemoveAt (0);
		}
	}
}
