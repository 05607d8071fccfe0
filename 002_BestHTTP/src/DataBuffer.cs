/*
 * Collects the bytes read from the socket and hands back whole frames. AddBuffer appends each
 * read, growing the array when it must. GetData is called again and again to take the first frame
 * off the front while a whole one is there. A frame starts with its total length, so a partial
 * frame stays buffered until the rest arrives.
 */
using System;

/// <summary>
/// 接收缓存：累积 socket 读到的字节，切出完整的帧（帧头见 Constants），不完整的部分留到下次。
/// </summary>
public class DataBuffer
{
    private byte[] _buff;
    private int _curBuffPosition;

    public DataBuffer(int minBuffLen)
    {
        _buff = new byte[minBuffLen];
    }

    public void AddBuffer(byte[] data, int dataLen)
    {
        if (_curBuffPosition + dataLen > _buff.Length)
        {
            // Doubles the array, or grows it to exactly what is needed if that is more: a
            // 1024-byte array holding 1000 bytes that gets 3000 more grows to 4000.
            Array.Resize(ref _buff, Math.Max(_buff.Length * 2, _curBuffPosition + dataLen));
        }
        Array.Copy(data, 0, _buff, _curBuffPosition, dataLen);
        _curBuffPosition += dataLen;
    }

    /// <summary>
    /// Takes the first whole frame out of the buffer; false while it is not all there.
    /// </summary>
    public bool GetData(out sSocketData tmpSocketData)
    {
        tmpSocketData = default(sSocketData);
        if (_curBuffPosition < Constants.HEAD_LEN)
        {
            return false;
        }
        // The length counts the header as well, so the payload is buffLength - HEAD_LEN.
        // BitConverter reads it in the machine's byte order.
        int buffLength = BitConverter.ToInt32(_buff, 0);
        if (_curBuffPosition < buffLength)
        {
            return false;
        }
        tmpSocketData._buffLength = buffLength;
        tmpSocketData._dataLength = buffLength - Constants.HEAD_LEN;
        tmpSocketData._protocallType = (MSG.MSG_TYPE)BitConverter.ToUInt32(_buff, Constants.HEAD_DATA_LEN);
        tmpSocketData._data = new byte[tmpSocketData._dataLength];
        Array.Copy(_buff, Constants.HEAD_LEN, tmpSocketData._data, 0, tmpSocketData._dataLength);
        _curBuffPosition -= buffLength;
        // Moves the bytes after the frame to the front, so the next GetData starts reading at
        // offset 0.
        Array.Copy(_buff, buffLength, _buff, 0, _curBuffPosition);
        return true;
    }
}
