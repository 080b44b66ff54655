/*
 * Turns an XML request into an XML response string according to its function_name. Auto-polling
 * start and stop and the transaction lock and unlock are handled here; every other name is looked
 * up in a table of name-to-handler pairs. Run stores the raw request in xmlRequestString before
 * dispatching, and the private handlers deserialize that text again into their own request types,
 * so they only work when reached through Run. Starting auto-polling subscribes
 * FeliCaCommand_FeliCaFind to the shared AsyncPollingThread. That handler filters card events by
 * the requested system code and compares them with prevAutoPollingStatus before re-raising them
 * through this class's FeliCaFind event. Stopping and Dispose undo the subscription, and Dispose
 * also calls Unlock for this owner.
 */
using System;

using FeliCaProxyService.Access.Command;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Status;
using FeliCaProxyService.Thread;
using FeliCaProxyService.Utils;


namespace FeliCaProxyService.Control
{
	class FeliCaCommand : ControlBase
	{
		// 自動ポーリング始動指示のレスポンス内容を判定するために用いる
		private AutoPollingStatus prevAutoPollingStatus;

		/// <summary>
		/// Raised with an AutoPollingStatus as sender whenever the filtered auto-polling state
		/// changes; its delegate type is the OnFeliCaFind declared at the end of this class.
		/// </summary>
		public event OnFeliCaFind FeliCaFind;
		// プロセス起動後、初めて自動ポーリング開始指示をしたかどうかを示す
		private bool IsSetFindFeliCa;

		/// <summary>
		/// 要求コマンド名と処理メソッドの対応表
		/// </summary>
		private FeliCaFunction[] felicaFunction = new FeliCaFunction[]{
				new FeliCaFunction("open_reader_writer_auto", OpenReaderWriterAuto.ExecuteCommand),
				new FeliCaFunction("close_reader_writer", CloseReaderWriter.ExecuteCommand),
				new FeliCaFunction("get_version_information", GetVersionInformation.ExecuteCommand),
				new FeliCaFunction("get_version_number", GetVersionNumber.ExecuteCommand),
				new FeliCaFunction("get_copyright_information", GetCopyrightInformation.ExecuteCommand),
				new FeliCaFunction("get_last_error_type", GetLastErrorType.ExecuteCommand),
				new FeliCaFunction("get_last_error_types", GetLastErrorTypes.ExecuteCommand),
				new FeliCaFunction("get_error_type_list", GetErrorTypeList.ExecuteCommand),
				new FeliCaFunction("get_error_types_list", GetErrorTypesList.ExecuteCommand),
				new FeliCaFunction("clear_error_type_list", ClearErrorTypeList.ExecuteCommand),
				new FeliCaFunction("clear_error_types_list", ClearErrorTypesList.ExecuteCommand),
				new FeliCaFunction("reader_writer_is_alive", ReaderWriterIsAlive.ExecuteCommand),
				new FeliCaFunction("reader_writer_is_open", ReaderWriterIsOpen.ExecuteCommand),
				new FeliCaFunction("reconnect_reader_writer", ReconnectReaderWriter.ExecuteCommand),
				new FeliCaFunction("get_device_information", GetDeviceInformation.ExecuteCommand),
				new FeliCaFunction("set_time_out", SetTimeOut.ExecuteCommand),
				new FeliCaFunction("get_time_out", GetTimeOut.ExecuteCommand),
				new FeliCaFunction("set_retry_count", SetRetryCount.ExecuteCommand),
				new FeliCaFunction("get_retry_count", GetRetryCount.ExecuteCommand),
				new FeliCaFunction("set_check_idm_flag", SetCheckIDmFlag.ExecuteCommand),
				new FeliCaFunction("polling_and_get_card_information", PollingAndGetCardInformation.ExecuteCommand),
				new FeliCaFunction("polling_and_request_service", PollingAndRequestService.ExecuteCommand),
				new FeliCaFunction("polling_and_request_system_code", PollingAndRequestSystemCode.ExecuteCommand),
				new FeliCaFunction("read_block_without_encryption", ReadBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("polling_and_read_block_without_encryption", PollingAndReadBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("polling_and_read_service_without_encryption", PollingAndReadServiceWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("write_block_without_encryption", WriteBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("polling_and_write_block_without_encryption", PollingAndWriteBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("polling_and_write_service_without_encryption", PollingAndWriteServiceWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("dumb", Dumb.ExecuteCommand),
				new FeliCaFunction("rw_get_version_information", RwGetVersionInformation.ExecuteCommand),
				new FeliCaFunction("rw_get_copyright_information", RwGetCopyrightInformation.ExecuteCommand),
				new FeliCaFunction("rw_get_version_number", RwGetVersionNumber.ExecuteCommand),
				new FeliCaFunction("rw_get_last_card_information", RwGetLastCardInformation.ExecuteCommand),
				new FeliCaFunction("rw_communicate_thru", RwCommunicationThru.ExecuteCommand),
				new FeliCaFunction("rw_request_service", RwRequestService.ExecuteCommand),
				new FeliCaFunction("rw_request_response", RwRequestResponse.ExecuteCommand),
				new FeliCaFunction("rw_polling", RwPolling.ExecuteCommand),
				new FeliCaFunction("rw_read_block_without_encryption", RwReadBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("rw_write_block_without_encryption", RwWriteBlockWithoutEncryption.ExecuteCommand),
				new FeliCaFunction("rw_get_container_issue_information", RwGetContainerIssueInformation.ExecuteCommand),
				new FeliCaFunction("rw_push", RwPush.ExecuteCommand),
				new FeliCaFunction("rw_activate2", RwActivate2.ExecuteCommand),
		};

		/// <summary>
		/// Same singleton that GetInstance returns elsewhere in this class; Start is called through
		/// this field.
		/// </summary>
		private AsyncPollingThread asyncPolling = AsyncPollingThread.GetInstance();

		/// <summary>
		/// Hex system code taken from the start request and parsed by the event handler; it stays
		/// empty until the first successful start.
		/// </summary>
		private string searchSystemCode = "";


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FeliCaCommand()
			: base()
		{
		}


		/// <summary>
		/// 要求コマンドを実行。
		/// </summary>
		/// <param name="xml">実行するコマンドのxml文字列</param>
		/// <returns>実行結果のxml文字列を返す</returns>
		public string Run(string xml)
		{
			// Kept in the shared field so the private handlers can deserialize the same text into
			// their own request types.
			this.xmlRequestString = xml;
			// Only function_name is read from this generic parse; it decides the lock check and
			// the dispatch below.
			XmlAction simpleXML = (XmlAction)Utils.Xml.DeserializeFromXml(typeof(XmlAction), xmlRequestString);
			accessError = false;

			// Only start, stop and lock bypass the transaction lock check; every other name,
			// including unlock, gets error 999101 while a different owner holds the lock.
			if (simpleXML.function_name != AsyncPolling.START
				&& simpleXML.function_name != AsyncPolling.STOP
				&& simpleXML.function_name != Transaction.LOCK)
			{
				if (Utils.TransactionLock.GetInstance().IsExistLockOtherThread(Owner))
				{
					accessError = false;
					return FeliCaProxyXmlException.GetFeliCaProxyErrorXml(simpleXML.function_name, "false", "999101");
				}
			}

			// Stays empty and is returned as is when no entry of the table matches the name.
			string res = "";
			switch (simpleXML.function_name)
			{
				case AsyncPolling.START:
					res = StartAsyncPolling();
					break;
				case AsyncPolling.STOP:
					res = StopAsyncPolling();
					break;
				case Transaction.LOCK:
					res = TransactionLock();
					break;
				case Transaction.UNLOCK:
					res = TransactionUnlock();
					break;
				default:
					// Linear scan in table order; the first entry whose name matches runs and the
					// loop ends.
					foreach(FeliCaFunction ff in felicaFunction)
					{
						if (ff.name == simpleXML.function_name)
						{
		                    res = ff.Execute(xmlRequestString);

							// The handler's own reply is parsed back only for its status: "false"
							// sets accessError, and any other value clears it.
							XmlResponseAction r = (XmlResponseAction)Utils.Xml.DeserializeFromXml(typeof(XmlResponseAction), res);

							if (r.status == "false")
							{
								accessError = true;
							}
							else
							{
								accessError = false;
							}
							break;
						}
					}
					break;
			}

			return res;
		}


		/// <summary>
		/// 自動ポーリングを使用開始する
		/// </summary>
		private string StartAsyncPolling()
		{
			AutoPollingStartRequestAction reqXML
				= (AutoPollingStartRequestAction)Utils.Xml.DeserializeFromXml(typeof(AutoPollingStartRequestAction), xmlRequestString);

			AutoPollingStartResponseAction resXML = new AutoPollingStartResponseAction();

			bool ret = true;
			int errCode = 0;

			try
			{
				byte[] CopyrightInformation = new byte[255];
				FeliCaApi.GetInstance().GetCopyrightInformation(ref CopyrightInformation);
			}
			catch (FeliCaProxyServiceException e)
			{
				errCode = e.ErrCode;
				ret = false;
			}

			// Subscription happens once: a second start while subscribed answers status false with
			// error code 0,0,90005, even when the call above succeeded.
			if (ret && !IsSetFindFeliCa)
			{
				IsSetFindFeliCa = true;

				// 自動ポーリング時始動指示を判定するためのを初期化する
				prevAutoPollingStatus = new AutoPollingStatus();

		        // Stored before the thread starts so the handler has a code to parse from the
		        // first event.
		        searchSystemCode = reqXML.parameters.system_code;
		        AsyncPollingThread.GetInstance().FeliCaFind += 
		            new AsyncPollingThread.OnFeliCaFind(FeliCaCommand_FeliCaFind);
				asyncPolling.Start();

				resXML.status = "true";
				resXML.responses.system_code = reqXML.parameters.system_code;
				resXML.responses.error_code = "0,0,0";
			}
			else
			{
				resXML.status = "false";
				resXML.responses.system_code = reqXML.parameters.system_code;
				if (ret)
				{
					resXML.responses.error_code = "0,0,90005";
				}
				else
				{
					resXML.responses.error_code = "0,0," + errCode.ToString();
				}
			}
			// Every reply is built the same way: serialize, strip the XML declaration and schema
			// attributes, then append a newline.
			string response = Utils.Xml.SerializeToXml(typeof(AutoPollingStartResponseAction), resXML);

			response = Utils.Xml.RemoveXmlDeclaration(response);
			response = Utils.Xml.RemoveXmlScheme(response);

			return response + "\n";
		}


		/// <summary>
		/// 自動ポーリングを停止する
		/// </summary>
		private string StopAsyncPolling()
		{
			// Reqパラメータ部分省略
			AutoPollingStopRequestAction reqXML
				= (AutoPollingStopRequestAction)Utils.Xml.DeserializeFromXml(typeof(AutoPollingStopRequestAction), xmlRequestString);

			AutoPollingStopResponseAction resXML = new AutoPollingStopResponseAction();

			// Removal works with a new delegate instance because delegates with the same target
			// and method compare equal.
			if (IsSetFindFeliCa)
			{
				AsyncPollingThread.GetInstance().FeliCaFind -= new AsyncPollingThread.OnFeliCaFind(FeliCaCommand_FeliCaFind);

				IsSetFindFeliCa= false;

				// 自動ポーリング時始動指示を判定するためのを初期化する
				prevAutoPollingStatus = null;

				resXML.status = "true";
				resXML.responses.error_code = "0,0,0";
			}
			else
			{
				// A stop without an earlier start still reports status true, but with error code
				// 0,0,90006.
				resXML.status = "true";
				resXML.responses.error_code = "0,0,90006";
			}
			// Runs after either branch: the reader/writer is closed only when no auto-polling
			// thread remains.
			if (!AsyncPollingThread.GetInstance().IsExistAutoPollingThread())
			{
				FeliCaApi.GetInstance().CloseReaderWriter();
			}

			string response = Utils.Xml.SerializeToXml(typeof(AutoPollingStopResponseAction), resXML);

			response = Utils.Xml.RemoveXmlDeclaration(response);
			response = Utils.Xml.RemoveXmlScheme(response);

			return response + "\n";
		}


		// 自動ポーリング時に、カードが見つかった(カードが存在する場合にもイベント発生する？)ことを通知するイベントハンドラ
		private void FeliCaCommand_FeliCaFind(object sender, EventArgs e)
		{
			// 最初に始動指示を出していない場合は何もしない
			if (prevAutoPollingStatus == null)
			{
				return ;
			}

			// The polling thread passes its status object as sender; its fields may be overwritten
			// below before it is forwarded.
			AutoPollingStatus status = sender as AutoPollingStatus;

			// AsyncPollingThreadからカードが見つかった(新しいカードがある)ことを通知された場合
			if (status.Status == "card_find")
			{
				// 検出したカードのシステムコードを取得
				ushort detectedSystemCode = ushort.Parse(status.SystemCode, System.Globalization.NumberStyles.AllowHexSpecifier);
				// ユーザ指定システムコードがワイルドカードでない場合
				ushort requestedSystemCode = ushort.Parse(this.searchSystemCode, System.Globalization.NumberStyles.AllowHexSpecifier);
				// ushort.MaxValue acts as the wildcard. A search code of "FFFF" parses to 65535
				// and skips the targeted poll, so a card of any system code is reported. A code of
				// "0003" parses to 3, and the reader is polled again for that code.
				if (requestedSystemCode != ushort.MaxValue)
				{
					FeliCaApi api = FeliCaApi.GetInstance();

					// システムコードで指定したカードを探す
					bool ret = api.RwPolling(Utils.String.Hex2Bytes(this.searchSystemCode), 0);
					// ユーザ指定システムコードに一致するカードが存在する場合
					if (ret == true)
					{
						// On a match, the event carries the requested code and the IDm and PMm
						// that the targeted poll left in the API.
						status.SystemCode = this.searchSystemCode;
						status.CardIDm = Utils.Byte.Byte2String(api.CardIDm);
						status.CardPMm = Utils.Byte.Byte2String(api.CardPMm);
					}
					else
					{
						// ユーザ指定システムコードに一致するカードがなく、
						// AsyncPollingThreadから送られてきたカードは、
						// 監視を始める前から置かれていたカードの場合

						if ((prevAutoPollingStatus.Status == "" || prevAutoPollingStatus.Status == "card_lost")
							&& prevAutoPollingStatus.CardIDm != status.CardIDm)
						{
							// If no card has been reported yet, or the last report was a loss, a
							// card of another system code with a different IDm is dropped without
							// any event.
							return ;
						}
						// ユーザ指定システムコードに一致するカードがなく、
						// 監視が始まってから新しいカードが登場したのではなく、
						// 監視を始める前から置かれていたカードが
						// 途中で新しいカードに置き換わった場合
						else if (prevAutoPollingStatus.Status == "card_find" && prevAutoPollingStatus.CardIDm != status.CardIDm)
						{
							// The reported card was replaced by one of another system code, so a
							// card_lost is raised and recorded instead; the new card itself is not
							// reported.
							AutoPollingStatus st = new AutoPollingStatus("card_lost");

							FeliCaFind(st, EventArgs.Empty);

							prevAutoPollingStatus = new AutoPollingStatus(st.Status,
								st.SystemCode, st.CardIDm, st.CardPMm);

							return ;
						}
					}
				}

				// Forwarded only when the status or IDm differs from the last forwarded one; the
				// stored copy is a new object, so later changes to the sender do not alter the
				// comparison.
				if (prevAutoPollingStatus.Status != status.Status
					|| prevAutoPollingStatus.CardIDm != status.CardIDm)
				{
					FeliCaFind(sender, EventArgs.Empty);

					prevAutoPollingStatus = new AutoPollingStatus(status.Status,
						status.SystemCode, status.CardIDm, status.CardPMm);
				}
			}
			else if (status.Status == "card_lost")
			{
				// A loss is forwarded only if some status has been recorded since start and it
				// differs from the last one, so repeated losses and losses before any find are
				// dropped.
				if (prevAutoPollingStatus.Status.Length != 0 &&
					prevAutoPollingStatus.Status != status.Status)
				{
					FeliCaFind(sender, EventArgs.Empty);

					prevAutoPollingStatus = new AutoPollingStatus(status.Status,
						status.SystemCode, status.CardIDm, status.CardPMm);
				}
			}
			else if (status.Status == "rw_not_active")
			{
				// Same rule as card_lost, applied to an inactive reader/writer; any other status
				// value is ignored.
				if (prevAutoPollingStatus.Status.Length != 0 &&
					prevAutoPollingStatus.Status != status.Status)
				{
					FeliCaFind(sender, EventArgs.Empty);

					prevAutoPollingStatus = new AutoPollingStatus(status.Status,
						status.SystemCode, status.CardIDm, status.CardPMm);
				}
			}
		}


		/// <summary>
		/// リーダライタのデバイスロックを行う。
		/// </summary>
		private string TransactionLock()
		{
			TransactionLockStartRequestAction reqXML
				= (TransactionLockStartRequestAction)Utils.Xml.DeserializeFromXml(typeof(TransactionLockStartRequestAction), xmlRequestString);

			// Both timeouts go through int.Parse, so a non-numeric value throws FormatException
			// before any lock is tried.
			int lockTimeout = int.Parse(reqXML.parameters.lock_timeout);
			int unlockTimeout = int.Parse(reqXML.parameters.unlock_timeout);

			bool result = Utils.TransactionLock.GetInstance().Lock(this.Owner, lockTimeout, unlockTimeout);

			TransactionLockStartResponseAction resXML = new TransactionLockStartResponseAction();

			resXML.status = result ? "true" : "false";

			// The timeouts reported are those held by the lock singleton after the call, not
			// copies of the request values.
			resXML.responses.lock_timeout = string.Format("{0}", Utils.TransactionLock.GetInstance().LockTimeout);
			resXML.responses.unlock_timeout = string.Format("{0}", Utils.TransactionLock.GetInstance().UnlockTimeout);
			if (result)
			{
				resXML.responses.error_code = "0,0,0";

				FeliCaApi api = FeliCaApi.GetInstance();
				// After a successful lock, the reader/writer is closed.
				api.CloseReaderWriter();

			}
			else
			{
				// Failure codes: 90007 when the recorded owner differs from this one, and 90002
				// when it is this owner.
				if (Utils.TransactionLock.GetInstance().Owner != this.Owner)
				{
					resXML.responses.error_code = "0,0,90007";
				}
				else
				{
					resXML.responses.error_code = "0,0,90002";
				}
			}

			string response = Utils.Xml.SerializeToXml(typeof(TransactionLockStartResponseAction), resXML);

			response = Utils.Xml.RemoveXmlDeclaration(response);
			response = Utils.Xml.RemoveXmlScheme(response);

			return response + "\n";

		}

		/// <summary>
		/// リーダライタのデバイスロック解除を行う。
		/// </summary>
		private string TransactionUnlock()
		{
			TransactionUnLockStartRequestAction reqXML
				= (TransactionUnLockStartRequestAction)Utils.Xml.DeserializeFromXml(typeof(TransactionUnLockStartRequestAction), xmlRequestString);

			// Unlock's boolean alone decides the reply; false gives status false with error code
			// 0,0,90003.
			bool result = Utils.TransactionLock.GetInstance().Unlock(this.Owner);

			TransactionUnLockStartResponseAction resXML = new TransactionUnLockStartResponseAction();

			if (result)
			{
				resXML.status = "true";
				resXML.responses.error_code = "0,0,0";
			}
			else
			{
				resXML.status = "false";
				resXML.responses.error_code = "0,0,90003";
			}

			string response = Utils.Xml.SerializeToXml(typeof(TransactionUnLockStartResponseAction), resXML);

			response = Utils.Xml.RemoveXmlDeclaration(response);
			response = Utils.Xml.RemoveXmlScheme(response);

			return response + "\n";

		}


		// 自動ポーリングの定義に登録しているイベントハンドラの削除
		public override void Dispose()
		{
			// Repeats the stop cleanup without building a reply.
			if (IsSetFindFeliCa)
			{
				AsyncPollingThread.GetInstance().FeliCaFind -= new AsyncPollingThread.OnFeliCaFind(FeliCaCommand_FeliCaFind);

				IsSetFindFeliCa = false;

				if (!AsyncPollingThread.GetInstance().IsExistAutoPollingThread())
				{
					FeliCaApi.GetInstance().CloseReaderWriter();
				}
			}

			// Unlock is called for this owner whether or not polling was started.
			Utils.TransactionLock.GetInstance().Unlock(this.Owner);
		}

		/// <summary>
		/// Signature used by FeliCaFind; the handler passes an AutoPollingStatus as sender.
		/// </summary>
		public delegate void OnFeliCaFind(object sender, EventArgs e);
	}
}
