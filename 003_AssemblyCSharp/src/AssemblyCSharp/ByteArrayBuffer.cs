/*
 * Reassembles length-prefixed packets from a byte stream: pushByteArray appends incoming chunks
 * and reads a 4-byte Int32 length header, and split cuts out every complete body that follows. The
 * length and afterLength fields carry the pending body size and the read offset between calls, so
 * a partial packet waits for more data; clear resets buffer, length and afterLength.
 */
using UnityEngine;
using System;
using MiniJSON;
using System.Collections.Generic;
namespace AssemblyCSharp
{
	class ByteArrayBuffer
	{
		//容器
		private byte[] buffer;
		//长度
		private int length = 0;
		//偏移量
		private int afterLength = 0;

		private List<byte[]> bag;
		private byte[] tempBag;

		public void pushByteArray(byte[] ba){
			if(buffer == null) {//如果容器是空的就放进去判断长度
				readLength(ba,0);
				buffer = ba;			
			}else { //否则该容器如果有可以的数据流则添加到容器末尾
				byte[] b = new byte[buffer.Length + ba.Length];
				buffer.CopyTo(b,0);
				ba.CopyTo(b,buffer.Length);
				buffer = b;
				readLength(buffer,afterLength);
			}
		}

		/// <summary>
		/// 读取数据长度
		/// </summary>
		/// <param name="ba"></param>
		/// <returns></returns>
		private bool readLength(byte[] ba,int position) {
			// A header is read only when no body is pending, and reading it moves afterLength past
			// the 4 header bytes.
			if((ba.Length - position) >= 4 && length == 0) {
				length = BitConverter.ToInt32(ba,position);
				afterLength += 4;
				return length >= 0 && ba.Length - position >= length ;
			}
			return false;
		}

		public List<byte[]> split()	{
			try
			{
				if(length < 0) { // 长度非法，丢弃当前数据
					clear();
					return null;
				}
				if(buffer == null || length == 0 || (buffer != null && (buffer.Length - afterLength) < length)) { // 不满足切包条件
					return null;
				}

				bag = new List<byte[]>();
				while(true) {//切分数据
					tempBag = new byte[length];//按对应的长度新建一份空间
					Array.Copy(buffer,afterLength,tempBag,0,length);//依次复制一份数据
					afterLength+=length;
					length = 0;

					bag.Add(tempBag);
					if(readLength(buffer,afterLength) && (buffer.Length - afterLength) != 0) { //如果判断后还有下一个包且除去这个包后还有数据就继续切分
					}else {
						// Example: a header of 10 then 10 bytes gives afterLength 4, one 10-byte
						// packet, then afterLength 14 with nothing left, so the buffer is emptied.
						if((buffer.Length - afterLength) == 0) {//如果切完了就清空
							buffer = null;
							afterLength = 0;
						}
						break;
					}
				}
			}catch (Exception)
			{

			}



			return bag;
		}

		public void clear() {
			buffer = null;
			length = 0;
			afterLength = 0;
		}

	}
}
