/*
 * Posts an object's public properties as form fields to a fixed URL and hands the reply text to a
 * callback supplied by the caller. Send starts the request coroutine along with a 10-second check
 * that logs a message if no reply has come. Both coroutines share the pedidoRealizado flag: Send
 * clears it, and any finished request sets it, whether it succeeded or failed. Awake stores this
 * instance in Est.server, which callers then use.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Reflection;
using System.Collections.Generic;

public class Server : MonoBehaviour {

	public string url = "http://www.seldador.example/server.php";
	private object currentFields;
	private bool pedidoRealizado;
	
	void Awake() {
		Est.server = this;
	}
	
	public void Send(object fields,Action<string> call) {
		
		// A new Send resets the flag; each request keeps its own callback.
		pedidoRealizado = false;
		currentFields = fields;
		
		StartCoroutine(serverI(fields, call));
		setTimeout( ()=> {
			if (!pedidoRealizado) { 
				Debug.Log("DEMOROU DEMAIS");
			} 
		}, 10);
	}
	
	public IEnumerator serverI(object fields, Action<string> call){
		WWWForm ff = new WWWForm();
		foreach (var field in fields.GetType().GetProperties() ) {
			// Each property becomes one field, so new { id = 5 } sends id=5.
			ff.AddField(field.Name, field.GetValue(fields, null).ToString());
		}
		
		ff.AddField("game", "wordBubble");
		WWW w = new WWW(url,ff);
		yield return w;
		
		// Every reply goes to its own request's callback. On error the callback is never invoked.
		pedidoRealizado = true;
		
		if (w.error != null) {
			Application.ExternalCall("console.log",("erro ao ConectarFacebook : "+w.error));
			Debug.Log("ERRO AO CONECTAR" + w.error);
			
		} else {
			Application.ExternalCall("console.log",("sucesso conectarFacebook : "+w.text));
			call(w.text);
		}
	}

	public void setTimeout(Action a,float tempo){
		StartCoroutine(SETTIMEOUT(a, tempo));
	}
	
	public IEnumerator SETTIMEOUT(Action a,float tempo){
		yield return new WaitForSeconds(tempo);
		a();
	}

}
