using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.AppData {
	/// <summary>
	/// Fetches text from a path with WWW and reports the body or an error through callbacks; one
	/// request at a time.
	/// </summary>
	public class XmlLoaderRequest : MonoBehaviour {	
		private WWW _httpResponse;
		private bool _isStartLoad;

		private Action<string> _onComplete;
		private Action _onError;

		private string _path = string.Empty;

		public void Load (string path, Action<string> onComplete, Action onError = null) {
			if (_isStartLoad) {
				StopAllCoroutines();
				_isStartLoad = false;
			}
			_httpResponse = new WWW(path);
			_onComplete = onComplete;
			_onError = onError;
			_path = path;
			// StartLoad does nothing while the object is inactive, so the request is created but
			// never awaited and no callback fires.
			StartLoad();
		}

		/// <summary>
		/// Проверяем, неначата-ли загрузка данных c адреса _path. Инициируем вызов корутина WaitForRequest, для того чтобы 
		/// загрузка данных не блокировала основной процесс работы приложения 
		/// </summary>
		private void StartLoad () {
			if (_isStartLoad || _httpResponse == null || !gameObject.activeInHierarchy) {
				return;
			}
			_isStartLoad = true;
			StartCoroutine(WaitForRequest(_httpResponse));
		}

		/// <summary>
		/// метод ожидает завершения асинхронного запроса
		/// </summary>
		/// <param name="www">запрос к ресурсу</param>
		private IEnumerator WaitForRequest (WWW www) {
			yield return www;
			Complete(www);
		}

		/// <summary>
		/// метод проверяет данные на предмет наличия ошибок
		/// </summary>
		/// <param name="www">завершённый запрос</param> 
		private void Complete(WWW www) {
			// Unity sets error to null on success; _isStartLoad is cleared whether or not the
			// matching callback is set.
			_isStartLoad = false;
			if (ReferenceEquals(www.error, null)) {
				if(_onComplete != null) {
					_onComplete(www.text);
				}
			}
			else if(_onError != null) {
				_onError();
			}
		}

		/// <summary>
		/// Clearing the callbacks keeps a late result from reaching code tied to a destroyed
		/// object.
		/// </summary>
		public void OnDestroy () {
			_isStartLoad = false;
			_httpResponse = null;
			_onComplete = null;
			_onError = null;
		}
	}
}
