namespace CommonData
{
	/// <summary>
	/// 拡張StreamReader
	/// </summary>
	public class StreamReaderDerived : System.IO.StreamReader
	{
		/// <summary>
		/// 内部インスタンスのポジションピンタ
		/// </summary>
		private long _pos;

		/// <summary>
		/// ファイルパスとエンコーディングを指定して生成する
		/// </summary>
		/// <param name="path"></param>
		/// <param name="enc"></param>
		public StreamReaderDerived(string path, System.Text.Encoding enc)
			: base(path, enc)
		{
		}

		/// <summary>
		/// Streaのシーク操作
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="origin"></param>
		/// <returns></returns>
		public long Seek(long offset, System.IO.SeekOrigin origin)
		{
			// Pos is set to the offset as given, whatever the origin; the reader's internal buffer
			// is not discarded here.
			_pos = offset;
			return this.BaseStream.Seek(offset, origin);
		}

        /// <summary>
        /// コメント以外の最初の行を取得する (Firstline関数の上下関係で、readline_noCommentが作りづらいため)
        /// </summary>
        /// <returns></returns>
        public string ReadNoChangeLine()
        {
            string ret = null;
            int reads;

            while ((reads = base.Read()) != -1)
            {
                char value = (char)reads;
                // Pos counts characters, not bytes, so it matches a stream offset only for
                // one-byte encodings.
                _pos++;

                if (value == '\r')
                {
                    if ((reads = base.Peek()) != -1 && value == '\n')
                    {
                        base.Read();
                        _pos++;
                        //改行
                        if (ret != null)
                            break;
                        ret = "";
                        break;
                    }
                }
                else if (value == '\n')
                {
                    //改行
                    if (ret != null)
                        break;
                    ret = "";
                    break;
                }
                else
                {
                    ret = ret + value;
                }
            }
            return ret;
        }
        /// <summary>
        /// Override
        /// </summary>
        /// <returns></returns>
		public override string ReadLine() 
		{
			string ret = null;
			int reads;

			while ((reads = base.Read()) != -1)
			{
				char value = (char)reads;
				_pos++;

                if (IsFeed(value))
				{
					if ((reads = base.Peek()) != -1 && !IsFeed((char)reads))
						break;
				}
				else
				{
					ret = ret + value;
				}
			}
			return ret;
		}

        private bool IsFeed(char c)
        {
            if (c == '\r' || c == '\n') return true;
            return false;
        }


		/// <summary>
		/// 現在のポジションインデックス
		/// </summary>
		public long Pos 
		{
			get 
			{
				return this._pos;
			}

			set
			{
				this._pos = value;
			}
		}
	}
}
