/// <summary>
/// Reusable void delegate types taking zero to three generic arguments, plus one taking a raw byte
/// array.
/// </summary>
public delegate void Callback();

public delegate void Callback_NetMessage_Handle(byte[] _data);

public delegate void Callback<T>(T arg1);

public delegate void Callback<T,U>(T arg1, U arg2);

public delegate void Callback<T,U,V>(T arg1, U arg2, V arg3);
