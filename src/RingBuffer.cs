/// <summary>
/// Fixed-capacity FIFO queue. WriteOne on a full buffer drops the oldest entry to make room; ReadOne on
/// an empty buffer returns default(T) (null for messages).
/// </summary>
public class RingBuffer<T>
{
    readonly T[] m_items;
    int m_head;
    int m_count;

    public RingBuffer(int capacity)
    {
        m_items = new T[capacity];
    }

    public void WriteOne(T item)
    {
        if (m_count == m_items.Length)
        {
            m_head = (m_head + 1) % m_items.Length;
            m_count--;
        }
        m_items[(m_head + m_count) % m_items.Length] = item;
        m_count++;
    }

    public T ReadOne()
    {
        if (m_count == 0)
        {
            return default(T);
        }
        T item = m_items[m_head];
        m_items[m_head] = default(T);
        m_head = (m_head + 1) % m_items.Length;
        m_count--;
        return item;
    }
}
